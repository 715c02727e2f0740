/// <summary>
/// 换台方式（名字按原样发送并用 Enum.Parse 解析，Common 必须为 0）
/// </summary>
public enum Change
{
    Common = 0,//普通换台
    FreeBall,//犯规，对方自由球
    LineFreeBall,//开球犯规，线后自由球
    GoOn//进球继续击打
}
