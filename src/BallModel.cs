using UnityEngine;

/// <summary>
/// Per-ball motion and spin state plus the ball's rack position, read and reset by the rack
/// initializers.
/// </summary>
public class BallModel
{
    public BallModel()
    {
        // The constructor zeroes motion fields. ballType, ballNum, waitLineTime and the init
        // coordinates keep their defaults until a rack method sets them.
        initData();
    }

    /// <summary>
    /// 球的类型
    /// </summary>
    public PoolEightBallSort ballType { get; set; }

    /// <summary>
    /// 球的编码
    /// </summary>
    public int ballNum { get; set; }

    /// <summary>
    /// 方向
    /// </summary>
    public Vector3 lineDirection { get; set; }

    /// <summary>
    /// 玩家在撞击白球时上下角度
    /// </summary>
    public float angularVerticalTotal { get; set; }

    /// <summary>
    /// 用于存储系统计算反射线的向量  （根据前一个可以求出后一个的向量）
    /// </summary>
    public Vector3 insideLineDirection { get; set; }

    /// <summary>
    /// 角度
    /// </summary>
    public float angularSpeed { get; set; }

    /// <summary>
    /// 根据角度计算球上下滚动 
    /// </summary>
    public float angularVertical { get; set; }

    /// <summary>
    ///  用于存储当前球初始上下滚动角度 
    /// </summary>
    public float angularVerticalInitial { get; set; }

    /// <summary>
    ///  左右滚动
    /// </summary>
    public float angularHorizontal { get; set; }

    /// <summary>
    ///  (间接控制角度的转动量)
    /// </summary>
    public Vector3 angularRotate { get; set; }


    /// <summary>
    /// 用于存储当前上下转向角度       
    /// </summary>
    public Vector3 angularVerticalVect3 { get; set; }

    /// <summary>
    /// 用于存储当前球碰撞后缓存的时间   
    /// </summary>
    public float waitLineTime { get; set; }

    /// <summary>
    ///  存储每个球上下转动的方向 这样便于白球进行flag的控制  判断下一次的滚动是从上下开始滚动的  #true#(初始为true)真往下#false#反向
    /// </summary>
    public bool angularVerticalType { get; set; }

    /// <summary>
    /// 初始化球的x坐标
    /// </summary>
    public float initX { get; set; }

    /// <summary>
    /// 初始化球的y坐标
    /// </summary>
    public float initY { get; set; }

    /// <summary>
    /// 初始化球的z坐标
    /// </summary>
    public float initZ { get; set; }


    /// <summary>
    /// 初始化玩家属性角度及相关角度的转换
    /// </summary>
    public void initData()
    {
        // angularVerticalType and waitLineTime are not reset here, so callers relying on initData
        // keep their previous values.
        lineDirection = Vector3.zero;
        angularVerticalTotal = 0;
        angularSpeed = 0;
        insideLineDirection = Vector3.zero;
        angularVerticalVect3 = Vector3.zero;
        angularVertical = 0;
        angularVerticalInitial = 0;
        angularHorizontal = 0;
        angularRotate = Vector3.zero;
    }
}
