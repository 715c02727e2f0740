/// <summary>
/// 球桌视角方向
/// </summary>
public enum BallTableDirection
{
    ZhengMian = 0,//正面
    FanMian//反面
}
