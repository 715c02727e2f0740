/// <summary>
/// 触发消耗金币的按钮
/// </summary>
public enum UseCoinButton
{
    /// <summary>
    /// Login_Button is explicitly 0, and each later member counts up by one.
    /// </summary>
    Login_Button = 0,
    CreateRoom_Button,
    JoinRoom_Botton,
    GoldGame_Button,
    SilverGame_Button,
    HongBaoGame_Button,
    HongBaoAgainGame_Button
}
