/// <summary>
/// 玩家类型
/// </summary>
public enum PlayerType
{
    Free = 0,//练习
    Batter,//击球方
    Match,//对手击球中
    Spectator,//旁观者
    GameOver//游戏结束
}
