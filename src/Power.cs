/// <summary>
/// 作用力来源
/// </summary>
public enum Power
{
    Cue,//球杆
    Ball,//球
    TableEdge//台边
}
