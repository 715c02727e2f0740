/// <summary>
/// 房间属性类型（ToString 即 smartRoomAttribute 的 type）
/// </summary>
public enum SmartFoxType
{
    priority,
    reconnectInfo,
    spectator_reconnectInfo
}
