using UnityEngine;

/// <summary>
/// Message envelope: msgType selects the handler and json_object carries the payload as a string.
/// </summary>
public class BaseMsg
{
    public BaseMsg()
    {
    }

    /// <summary>
    /// 消息类型
    /// </summary>
    public int msgType { get; set; }

    /// <summary>
    /// 设备IP
    /// </summary>
    public string clintId { get; set; }

    /// <summary>
    /// 游戏类型 1:匹配 2:约战  3：个人设置 44：写死的创建比赛  45：进入比赛  46：写死的进入比赛
    /// </summary>
    public string mate_type { get; set; }

    /// <summary>
    /// Raw JSON payload, left for the receiver to parse according to msgType.
    /// </summary>
    public string json_object { get; set; }

    public int getMsgType()
    {
        return msgType;
    }
}
