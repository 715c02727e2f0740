/// <summary>
/// 当前操作模式
/// </summary>
public enum PlayMode
{
    Null = 0,//无
    Serve,//发球
    ChooseBall,//瞄准
    StrikeBall,//击球
    Watch//观看球滚动
}
