/// <summary>
/// 游戏规则（ToString 随换台消息发送）
/// </summary>
public enum GameRule
{
    EightBallGame = 0,//八球
    TwentyThreeGame//23分
}
