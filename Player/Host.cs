// The host program's part of Unity: starts scene 0, runs the frame loop at the game's frame rate and
// carries out the typed commands that stand for the player's touches (shared/DESIGN.md).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using com.unity3d.player;
using UnityEngine;

public class Host
{
    readonly Queue<Vector3?> pointer = new Queue<Vector3?>();
    public TextWriter output = Console.Out;
    public bool running = true;
    /// <summary>Real seconds a frame takes; 0 runs frames as fast as they go (tests).</summary>
    public double pace = 1;

    /// <summary>Sets up the engine for one player and loads scene 0 as Unity does at launch.</summary>
    public void Start(string user, string token, string dataPath)
    {
        Engine.Reset();
        Application.persistentDataPath = dataPath;
        PlayerPrefs.Reload();
        Application.quit = () => running = false;
        Time.fixedDeltaTime = Config.fixTime;
        HostActivity.identity = user + "@" + token;
        HostActivity.tell = s => output.WriteLine(s);
        UnityEngine.Debug.log = s => output.WriteLine("[log] " + s);
        Resources.preparePrefab = Scenes.Prefab;
        Engine.sceneBuilder = i => { Scenes.Build(i); HostActivity.SceneLoaded(i); };
        Engine.LoadScene(0);
    }

    float FrameTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 40); } }

    public void Frame()
    {
        if (pointer.Count > 0)
        {
            Vector3? p = pointer.Dequeue();
            Input.SetPointer(p ?? Input.mousePosition, p.HasValue);
        }
        float dt = FrameTime;
        Engine.Frame(dt);
        if (pace > 0) Thread.Sleep((int)(dt * 1000 * pace));
    }

    public void Wait(float seconds)
    {
        for (float t = 0; t < seconds && running; t += FrameTime) Frame();
    }

    /// <summary>Carries out one typed command; returns false for an unknown one.</summary>
    public bool Run(string line)
    {
        string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        string rest = w.Length > 1 ? w[1] : "";
        switch (w[0])
        {
            case "quit": running = false; return true;
            case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return true;
            case "screen": Screen(); return true;
            case "click": return Send(rest, "OnClick", null);
            case "input":
                {
                    string[] a = rest.Split(new[] { ' ' }, 2);
                    GameObject go = GameObject.Find(a[0]);
                    if (go == null) return Say("no active object " + a[0]);
                    go.GetComponent<UIInput>().value = a.Length > 1 ? a[1] : "";
                    return true;
                }
            case "pull":
                {
                    // a finger drags the list of a scroll view up by dy pixels and lets go: NGUI springs it back within its panel
                    string[] a = rest.Split(' ');
                    GameObject go = GameObject.Find(a[0]);
                    if (go == null) return Say("no active object " + a[0]);
                    UIScrollView view = go.GetComponent<UIScrollView>();
                    view.MoveRelative(new Vector3(0, float.Parse(a[1], CultureInfo.InvariantCulture), 0));
                    Frame();
                    view.RestrictWithinBounds(true);
                    return true;
                }
            case "swing":
                {
                    // the e-cue's motion sensor reads x y z (in g): the connected cue notifies it
                    float[] g = rest.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    return BluetoothLEHardwareInterface.Swing(g[0], g[1], g[2]) || Say("no cue connected");
                }
            case "drag":
                {
                    float[] n = rest.Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                    Vector3 from = new Vector3(n[0], n[1], 0), to = new Vector3(n[2], n[3], 0);
                    for (int i = 0; i <= 10; i++) pointer.Enqueue(Vector3.Lerp(from, to, i / 10f));
                    pointer.Enqueue(null);
                    while (pointer.Count > 0) Frame();
                    Frame();
                    return true;
                }
        }
        int dot = w[0].IndexOf('.');
        if (dot <= 0) return Say("unknown command " + w[0]);
        return Send(w[0].Substring(0, dot), w[0].Substring(dot + 1), rest);
    }

    bool Say(string s) { output.WriteLine(s); return false; }

    /// <summary>Sends a message as NGUI's UIButtonMessage or the Android side does, to the object of that name or carrying the script of that name.</summary>
    bool Send(string objectName, string method, string arg)
    {
        GameObject go = GameObject.Find(objectName) ?? Engine.Objects.FirstOrDefault(g => g.activeInHierarchy && g.GetComponents<MonoBehaviour>().Any(m => m.GetType().Name == objectName));
        if (go == null) return Say("no active object " + objectName);
        if (arg == null) { go.SendMessage(method); return true; }
        MethodInfo found = go.GetComponents<MonoBehaviour>().Select(m => m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)).FirstOrDefault(m => m != null);
        if (found == null) return Say(objectName + " has no " + method);
        ParameterInfo[] ps = found.GetParameters();
        if (ps.Length == 1 && ps[0].ParameterType == typeof(GameObject))
        {
            GameObject button = GameObject.Find(arg);
            bool made = button == null;
            if (made) button = new GameObject(arg);
            go.SendMessage(method, button);
            if (made) UnityEngine.Object.Destroy(button);
        }
        else go.SendMessage(method, ps.Length == 0 ? null : arg);
        return true;
    }

    /// <summary>Prints the active objects that show something (labels, sprites, inputs, toggles, bars, lines), carry a game script or end a branch (a panel or button the code looked up).</summary>
    public void Screen()
    {
        foreach (GameObject go in Engine.Objects.Where(g => g.transform.parent == null && g.activeInHierarchy).ToList()) Print(go.transform, go.name);
    }

    void Print(Transform t, string path)
    {
        StringBuilder sb = new StringBuilder();
        foreach (Component c in t.gameObject.GetComponents<Component>())
        {
            if (c is UILabel) sb.Append(" label=\"" + ((UILabel)c).text + "\"");
            else if (c is UISprite) sb.Append(" sprite=" + ((UISprite)c).spriteName);
            else if (c is UIInput) sb.Append(" input=\"" + ((UIInput)c).value + "\"");
            else if (c is UIToggle) sb.Append(" toggle=" + ((UIToggle)c).value);
            else if (c is UIProgressBar) sb.Append(" bar=" + ((UIProgressBar)c).value.ToString("0.00", CultureInfo.InvariantCulture));
            else if (c is LineRenderer && ((LineRenderer)c).enabled) sb.Append(" line=" + string.Join(" ", ((LineRenderer)c).points.Select(p => p.x.ToString("0.000", CultureInfo.InvariantCulture) + "," + p.z.ToString("0.000", CultureInfo.InvariantCulture))));
            else if (c is MonoBehaviour && c.GetType().Assembly == typeof(Config).Assembly && !(c is GameSound)) sb.Append(" [" + c.GetType().Name + "]");
            if (c is Line && GameFactory.GetInstance().cueObj != null && GameFactory.GetInstance().cueObj.activeSelf)
                sb.Append(string.Format(CultureInfo.InvariantCulture, " aiming {0:0.0}°", Math.Atan2(-((Line)c).direction.z, ((Line)c).direction.x) * 180 / Math.PI));
        }
        if (t.tag == "Ball")
        {
            Vector3 p = Camera.main.WorldToScreenPoint(t.position);
            sb.Append(string.Format(CultureInfo.InvariantCulture, " at x={0:0.000} z={1:0.000}, on screen {2:0} {3:0}", t.position.x, t.position.z, p.x, p.y));
        }
        if (sb.Length > 0 || (t.parent != null && !t.Cast<Transform>().Any())) output.WriteLine(path + sb);
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) Print(child, path + "/" + child.name);
    }
}
