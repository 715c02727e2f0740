/// <summary>
/// 新手教程步骤
/// </summary>
public enum NoviceCourseType
{
    /// <summary>
    /// The values count up from 0 in order. Inserting a step shifts NotIn and every later value.
    /// </summary>
    First = 0,
    Second,
    Third,
    Fourth,
    Fifth,
    Sixth,
    Seventh,
    Eighth,
    NotIn//球未进洞
}
