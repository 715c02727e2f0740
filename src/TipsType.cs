/// <summary>
/// 提醒类型
/// </summary>
public enum TipsType
{
    Null = 0,
    BLE//蓝牙
}
