/// <summary>
/// Holds the current tip type plus four status flags; network starts true and the others start
/// false.
/// </summary>
public class TipsModel
{
    public TipsModel()
    {
        netWork = true;
        blueLE = false;
        loginOne = false;
        gameStart = false;
        tipsType = TipsType.Null;
    }

    /// <summary>
    /// 提醒类型
    /// </summary>
    public TipsType tipsType { get; set; }

    public bool netWork { get; set; }

    public bool blueLE { get; set; }

    public bool loginOne { get; set; }

    public bool gameStart { get; set; }
}
