/// <summary>
/// 手势提示状态
/// </summary>
public enum StateGesture
{
    End = 0,//结束
    Underway//进行中
}
