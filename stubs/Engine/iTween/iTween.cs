// Stand-in for iTween: MoveTo/RotateTo/ScaleTo add an iTween component to the object that eases it
// (iTween's default easeOutExpo, world position and rotation, local scale) from where it is when the
// tween starts to the target over the given time, then lands exactly on the target and removes
// itself; pingPong runs back and forth until removed. A new tween of the same kind replaces the old
// one. MoveUpdate/RotateUpdate move a step toward the target on each call by iTween's smoothing
// (SmoothDamp over 5% of the time, from rest).
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

[AddedAtRunTime]
public class iTween : MonoBehaviour
{
    public enum LoopType { none, pingPong }

    string kind;
    Vector3 from, to;
    float time, elapsed;
    LoopType loopType;
    bool reverse;

    public static void MoveTo(GameObject target, Vector3 position, float time) { Launch(target, "move", position, time, LoopType.none); }
    public static void RotateTo(GameObject target, Vector3 rotation, float time) { Launch(target, "rotate", rotation, time, LoopType.none); }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        float time = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
        LoopType loop = args.Contains("loopType") ? (LoopType)args["loopType"] : LoopType.none;
        Launch(target, "scale", (Vector3)args["scale"], time, loop);
    }

    static void Launch(GameObject target, string kind, Vector3 to, float time, LoopType loop)
    {
        foreach (iTween old in target.GetComponents<iTween>().Where(t => t.kind == kind))
        {
            old.enabled = false;
            Destroy(old);
        }
        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.to = to;
        tween.time = time;
        tween.loopType = loop;
    }

    void Start()
    {
        from = kind == "move" ? transform.position : kind == "rotate" ? transform.eulerAngles : transform.localScale;
        if (kind == "rotate") to = new Vector3(Clerp(from.x, to.x), Clerp(from.y, to.y), Clerp(from.z, to.z));
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        if (elapsed < time) { Apply(EaseOutExpo(reverse ? 1f - elapsed / time : elapsed / time)); return; }
        if (loopType == LoopType.pingPong)
        {
            Apply(reverse ? 0f : 1f);
            reverse = !reverse;
            elapsed = 0f;
            return;
        }
        Apply(1f);
        Destroy(this);
    }

    void Apply(float t)
    {
        Vector3 v = from + (to - from) * t;
        if (kind == "move") transform.position = v;
        else if (kind == "rotate") transform.eulerAngles = v;
        else transform.localScale = v;
    }

    static float EaseOutExpo(float t) { return 1f - (float)Math.Pow(2, -10 * t); }

    /// <summary>The end angle on the short way round from start.</summary>
    static float Clerp(float start, float end)
    {
        if (end - start < -180f) return end + 360f;
        if (end - start > 180f) return end - 360f;
        return end;
    }

    public static void MoveUpdate(GameObject target, Vector3 position, float time)
    {
        Vector3 p = target.transform.position;
        float smooth = time * 0.05f;
        target.transform.position = new Vector3(SmoothDamp(p.x, position.x, smooth), SmoothDamp(p.y, position.y, smooth), SmoothDamp(p.z, position.z, smooth));
    }

    public static void RotateUpdate(GameObject target, Vector3 rotation, float time)
    {
        Vector3 e = target.transform.eulerAngles;
        float smooth = time * 0.05f;
        target.transform.eulerAngles = new Vector3(SmoothDampAngle(e.x, rotation.x, smooth), SmoothDampAngle(e.y, rotation.y, smooth), SmoothDampAngle(e.z, rotation.z, smooth));
    }

    static float SmoothDampAngle(float current, float target, float smoothTime)
    {
        float delta = Mathf.Repeat(target - current, 360f);
        if (delta > 180f) delta -= 360f;
        return SmoothDamp(current, current + delta, smoothTime);
    }

    /// <summary>Unity's Mathf.SmoothDamp for one frame, starting at rest.</summary>
    static float SmoothDamp(float current, float target, float smoothTime)
    {
        smoothTime = Mathf.Max(0.0001f, smoothTime);
        float x = 2f / smoothTime * Time.deltaTime;
        float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
        float output = target + (current - target) * (1f + x) * exp;
        if (target - current > 0f == output > target) output = target;
        return output;
    }
}
