/// <summary>
/// 打开个人信息前所在的页面
/// </summary>
public enum PageMode
{
    HomePage = 0,//主页
    GamePlay_Match,//对战
    GamePlay_Free//练习
}
