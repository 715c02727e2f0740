/*
 * Re-racks the existing ball objects for the 23-ball game without instantiating anything.
 * initTwentyThreeBall returns the balls in ballDicRemove to ballDic and then calls
 * createTwentyThreeBall. That method puts the cue ball at (-0.65, 0) and fills a full five-row
 * triangle in the order given by gamePlayModel.twentyThreeBallList: index 0 at the apex, 1–2 in
 * row two, 3–5, 6–9, and 10–14 in the back row. The list therefore needs at least fifteen entries,
 * and every number in it must already be a key in ballDic.
 */
using UnityEngine;

/// <summary>
///  初始化23球  球桌
/// </summary>
public class InitTwentyThree : MonoBehaviour
{
    #region 复用对象池中的球
    /// <summary>
    ///  复用对象池中的球并重新开始摆放
    /// </summary>
    public void initTwentyThreeBall()
    {
        // The merge must happen before createTwentyThreeBall, because the ballDic indexer throws
        // KeyNotFoundException for any ball still parked in ballDicRemove.
        foreach (int i in GameFactory.GetInstance().ballDicRemove.Keys)
        {
            GameFactory.GetInstance().ballDic.Add(i, GameFactory.GetInstance().ballDicRemove[i]);
        }
        GameFactory.GetInstance().ballDicRemove.Clear();
        createTwentyThreeBall();
    }

    /// <summary>
    /// 复用对象池15个球时不用创建，直接初始化状态
    /// </summary>
    public void initTwentyThreeTable()
    {
        // Uses the same "PoolEightTable" tag as the eight-ball setup, so both games share one
        // table object.
        GameFactory.GetInstance().table = GameObject.FindGameObjectWithTag("PoolEightTable");
    }

    #endregion

    #region 创建游戏对象小球和球拍等

    /// <summary>
    /// 创建游戏对象小球和球拍等
    /// </summary>
    public void createTwentyThreeBall()
    {
        //初始化白球
        createBall(0, -0.65f, 0);
        //一共15个红球  第一行 
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[0], 0.65f, 0f);

        //第2排
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[1], 0.7f, -0.029f);  //圆心为0.7  0    0.029
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[2], 0.7f, 0.029f);

        //第3排
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[3], 0.75f, -0.0575f); //圆心为0.75  0 
        // Unlike the eight-ball rack, the centre of row three holds list[4]. With the 1–15 list
        // set by initAny, row three is 4, 5, 6 at z = -0.0575, 0, 0.0575.
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[4], 0.75f, 0f);  //圆心为0.75  0
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[5], 0.75f, 0.0575f); //圆心为0.75  0 

        //第4排
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[6], 0.8f, -0.087f);
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[7], 0.8f, -0.029f);
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[8], 0.8f, 0.029f);
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[9], 0.8f, 0.087f);

        //第5排                                                                             
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[10], 0.85f, -0.116f);
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[11], 0.85f, -0.0575f);
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[12], 0.85f, 0f);
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[13], 0.85f, 0.0575f);
        createBall(GameFactory.GetInstance().gamePlayModel.twentyThreeBallList[14], 0.85f, 0.116f);
    }

    /// <summary>
    /// 复用对象池中的球并摆放到指定位置
    /// </summary>
    /// <param name="ballNum">球的编码</param>
    /// <param name="x">x为 x轴上球的位置</param>
    /// <param name="z">z为 z轴上球的位置</param>
    void createBall(int ballNum, float x, float z)
    {
        // Clears the trigger bookkeeping, freezes physics with a kinematic body and trigger
        // collider, and zeroes direction and spin before moving the ball. This mirrors the
        // per-ball reset in the eight-ball setup.
        GameFactory.GetInstance().ballDic[ballNum].transform.GetComponent<BallTrigger>().ballTigger.Clear();
        GameFactory.GetInstance().ballDic[ballNum].transform.GetComponent<Rigidbody>().isKinematic = true;
        GameFactory.GetInstance().ballDic[ballNum].transform.GetComponent<SphereCollider>().isTrigger = true;
        GameFactory.GetInstance().ballDic[ballNum].transform.GetComponent<BallTrigger>().enterTrigger.Clear();
        GameFactory.GetInstance().ballDic[ballNum].transform.GetComponent<BallTrigger>().enter = false;
        GameFactory.GetInstance().ballDic[ballNum].transform.GetComponent<Ball>().ballModel.lineDirection = Vector3.zero;
        GameFactory.GetInstance().ballDic[ballNum].transform.GetComponent<Ball>().ballModel.angularHorizontal = 0;
        GameFactory.GetInstance().ballDic[ballNum].transform.GetComponent<Ball>().ballModel.angularVertical = 0;
        GameFactory.GetInstance().ballDic[ballNum].transform.GetComponent<Ball>().ballModel.angularSpeed = 0;

        // Only the position is set; rotation and BallModel's stored initial coordinates are left
        // as they were.
        GameFactory.GetInstance().ballDic[ballNum].transform.position = new Vector3(x, Config.ballHigh, z); // 初始球的位置
      
    }
    #endregion
}
