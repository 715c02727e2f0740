/// <summary>
/// 犯规位置
/// </summary>
public enum FoulPlace
{
}
