/// <summary>
/// 袋口弧形边的位置
/// </summary>
public enum TableEdgeType
{
    /// <summary>
    /// Members take implicit values 0 to 11 in declaration order, so reordering changes any stored
    /// value.
    /// </summary>
    ArcTopLeft,
    ArcTopRight,
    ArcBottomLeft,
    ArcBottomRight,
    ArcLeftTopTop,
    ArcLeftTopBottom,
    ArcLeftBottomTop,
    ArcLeftBottomBottom,
    ArcRightTopTop,
    ArcRightTopBottom,
    ArcRightBottomTop,
    ArcRightBottomBottom
}
