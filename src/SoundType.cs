/// <summary>
/// 音效类型
/// </summary>
public enum SoundType
{
    Trigger_Cue,//杆击球
    Trigger_Ball,//球碰球
    Trigger_Edge,//球碰台边
    Into_Hole//进洞
}
