/// <summary>
/// 击球后镜头对准的角袋
/// </summary>
public enum HoleType
{
    LeftTopHole,
    LeftBottomHole,
    RightTopHole,
    RightBottomHole
}
