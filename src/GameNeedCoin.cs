/// <summary>
/// 需要消耗金币的场景
/// </summary>
public enum GameNeedCoin
{
    /// <summary>
    /// Null is 0, the value a field of this type holds until it is set.
    /// </summary>
    Null = 0,
    LoginMode,
    ResumeMode,
    GoldMode1,
    SilverMode1,
    HongBaoMode,
    Integral_Gold_Room,
    Integral_Free_Room,
    TwentyThree_Gold_Room,
    TwentyThree_Free_Room,
    PK_1,
    PK_3,
    PK_5,
    Expression
}
