/// <summary>
/// 游戏配置常量：服务器、物理参数、球桌尺寸、摄像机位置
/// Table: cushions at x = ±1.3 (Top is +x) and z = ±0.65 (Left is +z), cloth under the balls.
/// </summary>
public static class Config
{
    #region ==服务器==
    /// <summary>
    /// SmartFox 与 QyServer 的地址，可在启动时改写
    /// </summary>
    public static string remoteHost = "127.0.0.1";
    /// <summary>
    /// SmartFox 区名
    /// </summary>
    public const string zoon = "Billiards";
    #endregion

    #region ==物理==
    /// <summary>
    /// The host also sets Time.fixedDeltaTime to this, and Formula converts spin to and from speed
    /// with it.
    /// </summary>
    public const float fixTime = 0.02f;//物理步长
    /// <summary>
    /// Formula rolls on half of this: 1 m/s is about 40.2° per step.
    /// </summary>
    public const float ballDiameter = 0.057f;//球直径（半径0.0285）
    public const float ballHigh = 0.829f;//球心高度
    public const float rollFriction = 0.6f;//滚动摩擦减速度 m/s²
    public const float airFriction = 0.002f;//每步按速度平方减速
    public const float slideTableFriction = 0.2f;//滑动摩擦系数（塞的衰减、库边塞的作用）
    public const float e1 = 0.8f;//库边恢复系数
    public const float m = 0.8f;//库边塞：线速度项与旋转项的权重
    public const float n = 0.1f;//库边高低杆旋转转为速度的比例
    public const float addCorrectFloat = 0.00001f;//截断前的浮点修正
    /// <summary>
    /// Four decimals, the same as Formula.retainDigits.
    /// </summary>
    public const int vecScale = 10000;//坐标保留四位小数
    public const float vecScaleFloat = 10000f;
    public const float cueMaxForce = 6.5f;//体感击球力量系数
    #endregion

    #region ==摆球范围==
    //开球线后（x <= -0.65）
    public const float startLayCueBallLeft = 0.62f;
    /// <summary>
    /// Left and right bound z, and Up and Down bound x, so the break area runs from x -1.27 to
    /// -0.65 across the full width.
    /// </summary>
    public const float startLayCueBallRight = -0.62f;
    public const float startLayCueBallUp = -0.65f;
    public const float startLayCueBallDown = -1.27f;
    //全台
    public const float anyLayCueBallLeft = 0.62f;
    public const float anyLayCueBallRight = -0.62f;
    public const float anyLayCueBallUp = 1.27f;
    /// <summary>
    /// x runs from -1.27 to 1.27 and z from -0.62 to 0.62.
    /// </summary>
    public const float anyLayCueBallDown = -1.27f;
    #endregion

    #region ==球洞中心==
    /// <summary>
    /// Corner holes sit 0.02 beyond both cushion lines, and middle holes 0.035 beyond the long
    /// cushions; Formula places its jaw arcs from them.
    /// </summary>
    public const float leftTopHoleX = 1.32f;
    public const float leftTopHoleZ = 0.67f;
    public const float leftCenterHoleX = 0f;
    public const float leftCenterHoleZ = 0.685f;
    public const float leftBottomHoleX = -1.32f;
    public const float leftBottomHoleZ = 0.67f;
    public const float RightTopHoleX = 1.32f;
    public const float RightTopHoleZ = -0.67f;
    public const float RightCenterHoleX = 0f;
    public const float RightCenterHoleZ = -0.685f;
    public const float RightBottomHoleX = -1.32f;
    public const float RightBottomHoleZ = -0.67f;
    #endregion

    #region ==加塞==
    public const float radius = 60f;//加塞圆盘半径
    /// <summary>
    /// Formula.startAngularSpeed divides the strike point by this product, 120, and clamps beyond
    /// it.
    /// </summary>
    public const float radiusMultiple = 2f;//加塞圆盘放大倍数（最大120）
    #endregion

    #region ==摄像机==
    //自由球俯视
    public const float chooseLayPosX = 0f;
    /// <summary>
    /// Directly above the table centre, pitched 90° down.
    /// </summary>
    public const float chooseLayPosY = 2.9f;
    public const float chooseLayPosZ = 0f;
    public const float chooseLayRotX = 90f;
    public const float chooseLayRotY = 0f;
    public const float chooseLayRotZ = 0f;
    //开球方正面（反面为 -PosX、-RotY）
    public const float startNewLayPosX = -2.4f;
    public const float startNewLayPosY = 2.3f;
    public const float startNewLayPosZ = 0f;
    public const float startNewLayRotX = 35f;
    public const float startNewLayRotY = 90f;
    public const float startNewLayRotZ = 0f;
    public const float fieldView = 50f;
    public const float itweenTime = 1.0f;//摄像机移动时间
    #endregion

    public const float tipsTime = 2.0f;//蓝牙提示显示时间
}
