/// <summary>
/// 八球的球种（名字按原样发送并用 Enum.Parse 解析）
/// </summary>
public enum PoolEightBallSort
{
    Null = 0,//未选花色
    None,//无效选择，接收方忽略
    CueBall,//母球
    SolidBall,//纯色球
    StripeBall,//条纹球
    BlackEight//黑八
}
