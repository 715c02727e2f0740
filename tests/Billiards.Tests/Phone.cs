// A player's phone in the test process: the game, the engine stand-in and the host loaded in an
// AssemblyLoadContext of their own, so that each phone's statics are its own, driven like the
// Player program by typed commands; the table is read back for the checks and for planning shots.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using UnityEngine;

public class Phone
{
    class Context : AssemblyLoadContext
    {
        static readonly string dir = Path.GetDirectoryName(typeof(Phone).Assembly.Location);
        protected override Assembly Load(AssemblyName name)
        {
            return name.Name is "Billiards" or "Engine" or "Player" or "LitJson" ? LoadFromAssemblyPath(Path.Combine(dir, name.Name + ".dll")) : null;
        }
    }

    readonly Assembly game, engine;
    readonly dynamic host;
    public readonly string user;

    public Phone(string user, int port)
    {
        this.user = user;
        Context context = new Context();
        game = context.LoadFromAssemblyName(new AssemblyName("Billiards"));
        engine = context.LoadFromAssemblyName(new AssemblyName("Engine"));
        engine.GetType("com.example.smart_android.GameSmartFoxAndroid").GetField("serverPort").SetValue(null, port.ToString());
        host = Activator.CreateInstance(context.LoadFromAssemblyName(new AssemblyName("Player")).GetType("Host"));
        host.pace = 0.0;
        host.output = TextWriter.Null;
        Start();
    }

    /// <summary>The phone's locale: its game runs under it (the test thread's culture while it runs).</summary>
    public CultureInfo culture = CultureInfo.CurrentCulture;
    void Local(Action run) { CultureInfo was = CultureInfo.CurrentCulture; CultureInfo.CurrentCulture = culture; try { run(); } finally { CultureInfo.CurrentCulture = was; } }

    /// <summary>Launches the game again (scene 0, then scene 1 and the login).</summary>
    public void Start() { Local(() => host.Start(user, "t", Path.Combine(Path.GetTempPath(), "billiards-" + Guid.NewGuid()))); }
    public void Run(string command) { Local(() => host.Run(command)); }
    public void Frame() { Local(() => host.Frame()); }

    /// <summary>Whether the phone's Player still runs, and what its host activity stand-in was called for.</summary>
    public bool Running { get { return host.running; } }
    public List<string> HostCalls { get { return (List<string>)engine.GetType("com.unity3d.player.HostActivity").GetField("calls").GetValue(null); } }

    /// <summary>The phone's GameFactory.</summary>
    public dynamic Game { get { return game.GetType("GameFactory").GetMethod("GetInstance").Invoke(null, null); } }
    public string Label(dynamic root, string path = null) { return (path == null ? root : root.transform.Find(path)).GetComponent(engine.GetType("UILabel")).text; }
    public string Sprite(dynamic root, string path) { return root.transform.Find(path).GetComponent(engine.GetType("UISprite")).spriteName; }

    public Dictionary<int, Vector3> Table()
    {
        Dictionary<int, Vector3> table = new Dictionary<int, Vector3>();
        foreach (dynamic ball in Game.ballDic) table[(int)ball.Key] = Vec(ball.Value.transform.position);
        return table;
    }
    public float Yaw { get { return (float)Game.cueObj.transform.eulerAngles.y; } }
    static Vector3 Vec(dynamic v) { return new Vector3((float)v.x, (float)v.y, (float)v.z); }

    dynamic Camera { get { return engine.GetType("UnityEngine.Camera").GetProperty("main").GetValue(null); } }
    dynamic Their(Vector3 p) { return Activator.CreateInstance(engine.GetType("UnityEngine.Vector3"), p.x, p.y, p.z); }

    /// <summary>Where a point of the table is on the phone's screen.</summary>
    public Vector3 OnScreen(Vector3 p) { return Vec(Camera.WorldToScreenPoint(Their(p))); }

    static string Xy(Vector3 p) { return p.x.ToString("0.00", CultureInfo.InvariantCulture) + " " + p.y.ToString("0.00", CultureInfo.InvariantCulture); }

    /// <summary>Touches the cue ball and lets go there: with ball in hand the cue comes up.</summary>
    public void TouchCueBall() { Run("drag " + Xy(OnScreen(Table()[0])) + " " + Xy(OnScreen(Table()[0]))); }

    /// <summary>Ball in hand: drags the cue ball toward a spot (Ball.anyLay puts it near where the pointer is, 0.15 further along x, back along x with the table seen from its other end).</summary>
    public void PlaceCueBall(Vector3 at)
    {
        float depth = OnScreen(at).z, off = ((dynamic)game.GetType("InitGame").GetField("instance").GetValue(null)).tableDir.ToString() == "ZhengMian" ? 0.15f : -0.15f;
        Vector3 World(float x, float y) { return Vec(Camera.ScreenToWorldPoint(Their(new Vector3(x, y, depth)))) + new Vector3(off, 0, 0); }
        Vector3 m = OnScreen(at), w = World(m.x, m.y), dx = World(m.x + 1, m.y) - w, dy = World(m.x, m.y + 1) - w, e = at - w;
        float det = dx.x * dy.z - dx.z * dy.x;
        Run("drag " + Xy(OnScreen(Table()[0])) + " " + Xy(new Vector3(m.x + (e.x * dy.z - e.z * dy.x) / det, m.y + (dx.x * e.z - dx.z * e.x) / det, 0)));
    }

    /// <summary>Turns the cue so that the cue ball heads for a point, by a sideways drag at the top of the screen (InitGame.Update: D px turn the cue D²/2000 degrees).</summary>
    public void Aim(Vector3 at)
    {
        Vector3 from = Table()[0];
        double want = Math.Atan2(-(at.z - from.z), at.x - from.x) * 180 / Math.PI;
        double turn = ((want - Yaw) % 360 + 540) % 360 - 180;
        double px = Math.Sign(turn) * Math.Sqrt(2000 * Math.Abs(turn));
        Run(string.Format(CultureInfo.InvariantCulture, "drag {0:0.00} 650 {1:0.00} 650", 640 - px / 2, 640 + px / 2));
    }

    /// <summary>
    /// Shots that send ball `only` off the table (any ball but the 8 when only is -1) along a path
    /// free of other balls: where the cue ball stands (to be moved there with ball in hand, else
    /// where it is) and the point to aim it at, so that it meets that ball full on that path.
    /// </summary>
    public IEnumerable<(Vector3 stand, Vector3 aim)> Shots(bool inHand, int only)
    {
        float d = Config.ballDiameter;
        Dictionary<int, Vector3> table = Table();
        bool Free(Vector3 a, Vector3 u, float length, int skip)
        {
            foreach (var ball in table)
            {
                if (ball.Key == skip || ball.Key == 0) continue;
                Vector3 w = ball.Value - a;
                w.y = 0;
                float t = Vector3.Dot(w, u);
                if (t > -d && t < length + d && (w - u * t).magnitude < d * 1.3f) return false;
            }
            return true;
        }
        foreach (var ball in table.Where(b => b.Key != 0 && (only >= 0 ? b.Key == only : b.Key != 8)))
            for (int deg = 0; deg < 360; deg += 5)
            {
                Vector3 u = new Vector3(Mathf.Cos(deg * Mathf.Deg2Rad), 0, Mathf.Sin(deg * Mathf.Deg2Rad));
                Vector3 contact = ball.Value - u * d, stand = inHand ? ball.Value - u * (d + 0.15f) : table[0], v = contact - stand;
                v.y = 0;
                if (!Free(ball.Value, u, 3f, ball.Key) || (inHand && (Mathf.Abs(stand.x) > 1.2f || Mathf.Abs(stand.z) > 0.6f || !Free(stand, u, 0, -1)))) continue;
                if (v.magnitude > 0.02f && Vector3.Dot(v.normalized, u) > 0.94f && Free(stand, v.normalized, v.magnitude, ball.Key)) yield return (stand, contact);
            }
    }

    /// <summary>With ball in hand: puts the cue ball where one of those shots can be played from and aims it; false when none could be set up.</summary>
    public bool SetUpShot(int only)
    {
        foreach (var shot in Shots(true, only).Take(8).ToList())
        {
            Run("wait 1.5");
            PlaceCueBall(shot.stand);
            if (!(bool)Game.cueObj.activeSelf) TouchCueBall();   // the spot was refused: play from where it lies
            var here = Shots(false, only).Select(s => s.aim).Cast<Vector3?>().FirstOrDefault();
            if (here.HasValue) { Aim(here.Value); return true; }
            Run("OnClick.UIActive Free_Button");
        }
        return false;
    }

    /// <summary>
    /// One turn as a player plays it: the cue ball put (with ball in hand) or the cue brought up
    /// where the 8 (else another ball) can be sent off the table, else aimed at the nearest ball;
    /// then the slide strike (from y 200 down to `to`).
    /// </summary>
    public void PlayTurn(int to = -100)
    {
        string strike = "drag 640 200 640 " + to;
        string change = Game.change.ToString();
        if (change == "FreeBall" || change == "LineFreeBall")
        {
            Run("OnClick.UIActive Free_Button");
            if (SetUpShot(8) || SetUpShot(-1)) { Run(strike); return; }
            Run("wait 1.5");
        }
        TouchCueBall();
        Dictionary<int, Vector3> table = Table();
        Aim(Shots(false, 8).Concat(Shots(false, -1)).Select(s => (Vector3?)s.aim).FirstOrDefault() ?? table.Where(b => b.Key != 0).OrderBy(b => (b.Value - table[0]).magnitude).First().Value);
        Run(strike);
    }
}
