/*
 * Builds or resets the eight-ball rack: one cue ball, the black 8 and fourteen numbered balls, all
 * kept in GameFactory's ballDic keyed by ball number. createPoolEightBall instantiates every ball
 * once and records each one's start position in its BallModel. initPoolEightBall reuses those
 * objects: it first moves balls parked in ballDicRemove back into ballDic, then resets each ball's
 * trigger and motion state and puts it back at the stored start position. createPoolEightBall must
 * run only once per set of balls, because ballDic.Add throws on a key that is already present.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 初始化8颗球  球桌
/// </summary>
public class InitEightBall : MonoBehaviour
{
    /// <summary>
    /// Scratch reference to the ball createBall has just instantiated; each call overwrites it.
    /// </summary>
    GameObject obj;

    #region 复用对象池中的球

    /// <summary>
    ///  复用对象池中的球并重新开始摆放
    /// </summary>
    public void initPoolEightBall()
    {
        // Copies the removed balls back in first, so the reset loop below covers every ball. A
        // number present in both dictionaries makes Add throw.
        foreach (int i in GameFactory.GetInstance().ballDicRemove.Keys)
        {
            GameFactory.GetInstance().ballDic.Add(i, GameFactory.GetInstance().ballDicRemove[i]);
        }
        // The clear comes after the loop because changing a dictionary while enumerating its Keys
        // throws.
        GameFactory.GetInstance().ballDicRemove.Clear();

        foreach (GameObject item in GameFactory.GetInstance().ballDic.Values)
        {
            item.transform.GetComponent<BallTrigger>().ballTigger.Clear();
            // Each ball is left kinematic with a trigger collider, so physics does not move it
            // until other code changes these flags.
            item.transform.GetComponent<Rigidbody>().isKinematic = true;
            item.transform.GetComponent<SphereCollider>().isTrigger = true;
            item.transform.GetComponent<BallTrigger>().enterTrigger.Clear();
            item.transform.GetComponent<BallTrigger>().enter = false;

            BallModel ballModel = item.transform.GetComponent<Ball>().ballModel;
            ballModel.lineDirection = Vector3.zero;
            ballModel.angularHorizontal = 0;
            ballModel.angularVertical = 0;
            ballModel.angularSpeed = 0;

            // Only the position is restored; the random rotation from creation is kept.
            item.transform.position = new Vector3(ballModel.initX, ballModel.initY, ballModel.initZ); // 初始球的位置
        }
    }
       
    /// <summary>
    /// 复用对象池14个球时不用创建，直接初始化状态
    /// </summary>
    public void initPoolEightTable()
    {
        // FindGameObjectWithTag returns null when no object carries the tag.
        GameFactory.GetInstance().table = GameObject.FindGameObjectWithTag("PoolEightTable");
    }

    #endregion

    #region 创建游戏对象小球和球拍等

    /// <summary>
    /// 创建游戏对象小球和球拍等
    /// </summary>
    public void createPoolEightBall()
    {
        //初始化白球
        GameObject whiteBall = (GameObject)Instantiate(Resources.Load("Prefabs/Ball/PoolEight/Ball0"));
        // The cue ball sits alone on the table's centre line, 1.4 units behind the apex ball at x
        // = 0.65.
        whiteBall.transform.position = new Vector3(-0.65f, Config.ballHigh, 0);
        whiteBall.transform.GetComponent<Ball>().ballModel.ballType = PoolEightBallSort.CueBall;
        whiteBall.transform.GetComponent<Ball>().ballModel.ballNum = 0;
        whiteBall.transform.GetComponent<Ball>().ballModel.initX = -0.65f;
        whiteBall.transform.GetComponent<Ball>().ballModel.initY = Config.ballHigh;
        whiteBall.transform.GetComponent<Ball>().ballModel.initZ = 0;
        GameFactory.GetInstance().ballDic.Add(0, whiteBall);

        //初始化黑8
        GameObject blackBall = (GameObject)Instantiate(Resources.Load("Prefabs/Ball/PoolEight/Ball8"));
        // The 8 takes the middle of the third row, (0.75, 0), which is why it is placed by hand
        // and not through createBall.
        blackBall.transform.position = new Vector3(0.75f, Config.ballHigh, 0);
        blackBall.transform.GetComponent<Ball>().ballModel.ballType = PoolEightBallSort.BlackEight;
        blackBall.transform.GetComponent<Ball>().ballModel.ballNum = 8;
        blackBall.transform.GetComponent<Ball>().ballModel.initX = 0.75f;
        blackBall.transform.GetComponent<Ball>().ballModel.initY = Config.ballHigh;
        blackBall.transform.GetComponent<Ball>().ballModel.initZ = 0;
        GameFactory.GetInstance().ballDic.Add(8, blackBall);

        //需要创建的球
        List<int> ballListRed = new List<int>() { 1, 2, 3, 4, 5, 6, 7 };
        // Solids 1–7 and stripes 9–15 are each consumed front to back, one ball per createBall
        // call.
        List<int> ballListPink = new List<int>() { 9, 10, 11, 12, 13, 14, 15 };

        //一共15个红球  第一行 
        ballListRed = createBall(ballListRed, 0.65f, 0);

        //第2排
        ballListPink = createBall(ballListPink, 0.7f, -0.029f);  //圆心为0.7  0    0.029
        ballListRed = createBall(ballListRed, 0.7f, 0.029f);

        //第3排
        ballListRed = createBall(ballListRed, 0.75f, -0.0575f); //圆心为0.75  0 
        ballListPink = createBall(ballListPink, 0.75f, 0.0575f);  //圆心为0.75  0

        //第4排
        ballListPink = createBall(ballListPink, 0.8f, -0.087f);
        // Row order traced: row 2 takes 9 and 2, row 3 takes 3 and 10, row 4 takes 11, 4, 12 and
        // 5, and row 5 takes 6, 13, 14, 7 and 15. This uses exactly seven balls from each list.
        ballListRed = createBall(ballListRed, 0.8f, -0.029f);
        ballListPink = createBall(ballListPink, 0.8f, 0.029f);
        ballListRed = createBall(ballListRed, 0.8f, 0.087f);

        //第5排
        ballListRed = createBall(ballListRed, 0.85f, -0.116f);
        ballListPink = createBall(ballListPink, 0.85f, -0.0575f);
        ballListPink = createBall(ballListPink, 0.85f, 0);
        ballListRed = createBall(ballListRed, 0.85f, 0.0575f);
        ballListPink = createBall(ballListPink, 0.85f, 0.116f);

    }

    /// <summary>
    /// 创建游戏对象小球和球拍等
    /// </summary>
    /// <param name="list">list球的集合</param>
    /// <param name="x">x为 x轴上球的位置</param>
    /// <param name="z">z为 z轴上球的位置</param>
    /// <returns></returns>
    List<int> createBall(List<int> list, float x, float z)
    {
        int first = 0;
        // Always takes index 0 and then removes it, so the list must not be empty. The prefab name
        // is built from the ball number, for example "Ball12".
        obj = (GameObject)Instantiate(Resources.Load("Prefabs/Ball/PoolEight/Ball" + list[first]));
        obj.transform.position = new Vector3(x, Config.ballHigh, z);
        // The integer overload of Random.Range excludes its maximum, so each axis gets a
        // whole-degree angle from 0 to 359.
        obj.transform.rotation = Quaternion.Euler(new Vector3(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360)));
        if (list[first] >= 9)
        {
            obj.transform.GetComponent<Ball>().ballModel.ballType = PoolEightBallSort.StripeBall;
        }
        else
        {
            obj.transform.GetComponent<Ball>().ballModel.ballType = PoolEightBallSort.SolidBall;
        }

        obj.transform.GetComponent<Ball>().ballModel.ballNum = list[first];
        obj.transform.GetComponent<Ball>().ballModel.initX = x;
        obj.transform.GetComponent<Ball>().ballModel.initY = Config.ballHigh;
        obj.transform.GetComponent<Ball>().ballModel.initZ = z;
        // The same list object is modified in place and returned, so the reassignments in the
        // caller keep the same reference.
        GameFactory.GetInstance().ballDic.Add(list[first], obj);
        list.RemoveAt(first);
        return list;
    }
    #endregion  
}
