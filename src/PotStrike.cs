/// <summary>
/// 本人击球后的八球规则判断（对手击球由 PotAnother 判断）
/// </summary>
public class PotStrike
{
    /// <summary>
    /// 击球后判断规则
    /// </summary>
    public void EndStrike()
    {
    }

    /// <summary>
    /// 新的一杆前重置
    /// </summary>
    public void reInit()
    {
    }
}
