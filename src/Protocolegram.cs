/// <summary>
/// 对局消息类型（msgType）
/// </summary>
public enum Protocolegram
{
    /// <summary>
    /// These numbers travel as msgType, so existing values must never change.
    /// </summary>
    LOGIN_ONE = 1,//登录，本人信息
    STRIKE = 2,//击球
    CHANGE = 3,//换台
    CHOOSECOLOR = 4,//选择球的颜色
    DEFEAT = 5,//一局结束，胜者
    RESTART = 6,//重新开始
    RECONNECT = 7,//断线重连，球的坐标
    MOVECUEBALL = 8,//移动母球
    LOGIN_MESSAGE = 9,//双方玩家信息
    ROUNDTIMEOUT = 10,//击球超时换人
    HEART = 1000//心跳
}
