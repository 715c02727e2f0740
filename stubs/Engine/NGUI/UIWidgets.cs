// Stand-in for NGUI's widgets (UIWidget, UILabel, UISprite, UIAtlas, UITexture): plain components
// holding what the scripts set and read; nothing is drawn. A label sizes itself to its text, as
// NGUI's "resize freely" labels do, from the font size (full width for CJK, half for the rest).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    int mWidth = 100;
    public Color color = Color.white;
    public int depth;
    public int height = 100;
    public virtual int width { get { return mWidth; } set { mWidth = value; } }
}

public class UILabel : UIWidget
{
    public enum Crispness { Never, OnDesktop, Always }

    string mText = "";
    public int fontSize = 16;
    public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;
    public string text { get { return mText; } set { mText = value ?? ""; } }

    public override int width
    {
        get
        {
            float widest = 0;
            foreach (string line in mText.Split('\n'))
            {
                float w = 0;
                foreach (char c in line) w += c >= '\u2E80' ? fontSize : fontSize * 0.5f;
                widest = Math.Max(widest, w);
            }
            return (int)Math.Ceiling(widest);
        }
    }
}

public class UIAtlas
{
    readonly List<string> sprites = new List<string>();
    public List<string> GetListOfSprites() { return new List<string>(sprites); }
}

public class UISprite : UIWidget
{
    float mFill = 1f;
    public string spriteName;
    public UIAtlas atlas = new UIAtlas();
    public float fillAmount { get { return mFill; } set { mFill = Mathf.Clamp01(value); } }
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Rect uvRect = new Rect(0f, 0f, 1f, 1f);
}
