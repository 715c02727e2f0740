/// <summary>
/// 蓝牙类型
/// </summary>
public enum BleType
{
    Null = 0
}
