// Stand-in for NGUI's controls (UIToggle, UIInput, UIProgressBar, UIPopupList, UIButton,
// EventDelegate, UIEventListener, UICamera). A click reaches them as NGUI's UICamera sends it: the
// message "OnClick" to the clicked object (toggle flips, button runs its onClick list, listener calls
// its onClick). Toggles sharing a non-zero group stay exclusive, as in NGUI.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    static readonly List<UIToggle> list = new List<UIToggle>();
    bool mIsActive;
    public int group;

    /// <summary>Within a group a toggle cannot be switched off directly, only by another one coming on.</summary>
    public bool value
    {
        get { return mIsActive; }
        set { if (group == 0 || value) Set(value); }
    }

    public void Set(bool state)
    {
        if (mIsActive == state) return;
        if (state && group != 0)
            foreach (UIToggle t in list.ToArray()) if (t != this && t.group == group) t.Set(false);
        mIsActive = state;
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() { list.Remove(this); }
    void OnClick() { if (enabled) value = !value; }
}

public class UIInput : MonoBehaviour
{
    string mValue = "", defaultText;
    UILabel label;

    /// <summary>Shown on the input's label, or the label's first text when empty, as NGUI does.</summary>
    public string value
    {
        get { return mValue; }
        set
        {
            mValue = value ?? "";
            if (label == null) label = GetComponentInChildren<UILabel>();
            if (label == null) return;
            if (defaultText == null) defaultText = label.text;
            label.text = mValue.Length > 0 ? mValue : defaultText;
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    float mValue = 1f;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIPopupList : MonoBehaviour
{
    public string value;
}

public class EventDelegate
{
    public delegate void Callback();
    readonly Callback callback;
    public EventDelegate(Callback call) { callback = call; }
    public void Execute() { if (callback != null) callback(); }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

public class UIButton : MonoBehaviour
{
    string mNormalSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    /// <summary>The object whose UISprite shows the button's state (the button itself unless the scene names another).</summary>
    public GameObject tweenTarget;

    /// <summary>The sprite of the target's UISprite in its normal state.</summary>
    public string normalSprite
    {
        get { return mNormalSprite; }
        set { mNormalSprite = value; (tweenTarget ? tweenTarget : gameObject).GetComponent<UISprite>().spriteName = value; }
    }

    void OnClick() { if (enabled) EventDelegate.Execute(onClick); }
}

[AddedAtRunTime]
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go)
    {
        return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
    }

    void OnClick() { if (onClick != null) onClick(gameObject); }
}

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> list = new List<UICamera>();

    /// <summary>The Camera beside the first enabled UICamera.</summary>
    public static Camera mainCamera
    {
        get
        {
            foreach (UICamera c in list) if (c) return c.GetComponent<Camera>();
            return null;
        }
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() { list.Remove(this); }
}
