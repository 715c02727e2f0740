/// <summary>
/// 球洞（名字与球洞物体同名）
/// </summary>
public enum TableHole
{
    /// <summary>
    /// Null is 0, the value a TableHole field holds until assigned.
    /// </summary>
    Null = 0,
    LeftTop,
    LeftMiddle,
    LeftBottom,
    RightTop,
    RightMiddle,
    RightBottom
}
