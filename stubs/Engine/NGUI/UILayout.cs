// Stand-in for NGUI's layout (UIPanel, UIScrollView, UIGrid) with NGUI's arithmetic: a panel's clip
// region (NGUI's default 300x200 at the centre, moved by clipOffset), widget bounds from each active
// widget's rectangle (centre pivot), and a grid that lays its children out in a column of cellHeight
// when asked (repositionNow), then keeps them within the panel. The lists in the scripts are vertical,
// so the scroll view moves vertically only.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);
    public Vector2 clipOffset;

    internal Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }

    /// <summary>How far a rectangle (min, max) must move to lie within the clip region.</summary>
    public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
    {
        Vector4 cr = finalClipRegion;
        Vector2 minArea = new Vector2(cr.x - cr.z * 0.5f, cr.y - cr.w * 0.5f);
        Vector2 maxArea = new Vector2(cr.x + cr.z * 0.5f, cr.y + cr.w * 0.5f);
        Vector2 offset = Vector2.zero;
        float extraX = (max.x - min.x) - (maxArea.x - minArea.x);
        float extraY = (max.y - min.y) - (maxArea.y - minArea.y);
        if (extraX > 0) { minArea.x -= extraX; maxArea.x += extraX; }
        if (extraY > 0) { minArea.y -= extraY; maxArea.y += extraY; }
        if (min.x < minArea.x) offset.x += minArea.x - min.x;
        if (max.x > maxArea.x) offset.x -= max.x - maxArea.x;
        if (min.y < minArea.y) offset.y += minArea.y - min.y;
        if (max.y > maxArea.y) offset.y -= max.y - maxArea.y;
        return offset;
    }

    /// <summary>Bounds, in relativeTo's space, of the active widgets at and below content.</summary>
    internal static Bounds WidgetBounds(Transform relativeTo, Transform content)
    {
        bool any = false;
        Vector3 min = Vector3.zero, max = Vector3.zero;
        foreach (UIWidget w in Widgets(content))
        {
            float hw = w.width * 0.5f, hh = w.height * 0.5f;
            foreach (Vector3 corner in new[] { new Vector3(-hw, -hh), new Vector3(-hw, hh), new Vector3(hw, hh), new Vector3(hw, -hh) })
            {
                Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corner));
                if (!any) { min = max = p; any = true; continue; }
                min = new Vector3(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y), Mathf.Min(min.z, p.z));
                max = new Vector3(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y), Mathf.Max(max.z, p.z));
            }
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    static IEnumerable<UIWidget> Widgets(Transform t)
    {
        if (!t.gameObject.activeInHierarchy) yield break;
        foreach (UIWidget w in t.gameObject.GetComponents<UIWidget>()) if (w.enabled) yield return w;
        foreach (Transform child in t) foreach (UIWidget w in Widgets(child)) yield return w;
    }
}

public class UIScrollView : MonoBehaviour
{
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }
    public Bounds bounds { get { return UIPanel.WidgetBounds(transform, transform); } }

    /// <summary>Moves the content by relative, keeping the clip region where it is on screen.</summary>
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        panel.clipOffset -= (Vector2)relative;
    }

    /// <summary>Moves the content back within the clip region (a drag's end; NGUI springs, this is instant).</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        Bounds b = bounds;
        Vector3 offset = panel.CalculateConstrainOffset(b.min, b.max);
        if (offset.sqrMagnitude < 0.1f) return false;
        MoveRelative(offset);
        return true;
    }

    /// <summary>Scrolls so that the top of the content meets the top of the clip region.</summary>
    public void ResetPosition()
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        Bounds b = bounds;
        if (b.min.x == b.max.x || b.min.y == b.max.y) return;
        Vector4 clip = panel.finalClipRegion;
        MoveRelative(new Vector3(0f, clip.y - (b.max.y - clip.w * 0.5f), 0f));
    }
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 200f;
    public bool keepWithinPanel;
    public bool repositionNow;

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        int i = 0;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeSelf) continue;
            t.localPosition = new Vector3(0f, -cellHeight * i++, t.localPosition.z);
        }
        if (!keepWithinPanel) return;
        Transform p = transform;
        while (p != null && p.gameObject.GetComponents<UIPanel>().Length == 0) p = p.parent;
        if (p == null) return;
        Bounds b = UIPanel.WidgetBounds(p, transform);
        transform.localPosition += p.GetComponent<UIPanel>().CalculateConstrainOffset(b.min, b.max);
    }
}
