// Stand-in for NGUI's tweens (UITweener, TweenScale, TweenPosition): a component that, while
// enabled, moves its factor from 0 to 1 over duration seconds (linear, played once) in Update,
// applies from→to to its transform, and disables itself at the end, as NGUI's do.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    float factor;
    bool forward = true, begun;

    protected abstract void OnUpdate(float f);

    void Update()
    {
        float delta = begun ? Time.deltaTime : 0f;
        begun = true;
        factor += duration <= 0f ? 1f : (forward ? delta : -delta) / duration;
        bool finished = duration <= 0f || factor > 1f || factor < 0f;
        factor = Mathf.Clamp01(factor);
        OnUpdate(factor);
        if (finished) enabled = false;
    }

    public void ResetToBeginning()
    {
        begun = false;
        factor = forward ? 0f : 1f;
        OnUpdate(factor);
    }

    public void PlayForward()
    {
        forward = true;
        enabled = true;
        Update();
    }

    internal void Restart(float seconds)
    {
        duration = seconds;
        forward = true;
        begun = false;
        factor = 0f;
        enabled = true;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;

    protected override void OnUpdate(float f) { transform.localScale = from + (to - from) * f; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = go.GetComponent<TweenScale>();
        t.from = go.transform.localScale;
        t.to = scale;
        t.Restart(duration);
        if (duration <= 0f) { t.OnUpdate(1f); t.enabled = false; }
        return t;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float f) { transform.localPosition = from + (to - from) * f; }
}
