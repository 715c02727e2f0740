/*
 * Settles a shot by the playerModelAnother side under the 23-point rules. The distinct object
 * balls in potBall are added to that side's stored score as a local total, recorded in its
 * twentyThreeList and moved from ballDic to ballDicRemove. Exactly 23 wins for playerModelAnother
 * and over 23 gives the win to playerModel. Below 23, play either passes on through
 * changeDroitOtherTwentyThree or, in the last round, may end by comparing both players' totals and
 * lists. reInit then empties the per-shot data for the next shot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PotTwentyThreeAnother
{
    /// <summary>
    /// Refreshed from GameFactory at the start of every EndStrike.
    /// </summary>
    private GamePlayModel gamePlayModel;
    /// <summary>
    /// 当前选手打完球结束
    /// </summary>
    public void EndStrike()
    {
        gamePlayModel = GameFactory.GetInstance().gamePlayModel;
        // Default outcome; the branches below overwrite it with GoOn or FreeBall.
        GameFactory.GetInstance().change = Change.Common;
        // goOnBool means this side keeps shooting; a pocketed cue ball or an empty potBall clears
        // it. freeBallBool means the next turn starts as FreeBall with the cue ball moved to
        // (-1.2, Config.ballHigh, 0).
        bool goOnBool = true;
        bool freeBallBool = false;
        GameFactory.GetInstance().gamePlayModel.serveCueBall = true;//击球完成,当前玩家选择白球出球状态开始
        // Local total for this side, starting from its stored twentyThreeFraction; this method
        // does not store it back.
        int rulePocketSum = GameFactory.GetInstance().playerModelAnother.twentyThreeFraction;
        //判断当前击球玩家是否进球
        if (gamePlayModel.potBall.Count > 0)//进球
        {
            // Each distinct pocketed ball counts once. Example: stored 9 with balls 6 and 2
            // pocketed gives 17.
            foreach (var item in gamePlayModel.potBall.Distinct())
            {
                // A pocketed cue ball forces a free ball and stops the run, while object balls
                // from the same shot still score.
                if (item.transform.GetComponent<Ball>().ballModel.ballType == PoolEightBallSort.CueBall)
                {
                    freeBallBool = true;
                    goOnBool = false;
                }
                else
                {
                    rulePocketSum += item.transform.GetComponent<Ball>().ballModel.ballNum;
                    // Pocketed numbers go into playerModelAnother's list for the last-round tie
                    // break, each once.
                    GameFactory.GetInstance().playerModelAnother.twentyThreeList.Add(item.transform.GetComponent<Ball>().ballModel.ballNum);
                }
            }
        }
        else
        {
            goOnBool = false;
            // An empty potBall never continues the turn; hitting no ball, or an empty edgeBallNum,
            // also makes it a free ball.
            if (gamePlayModel.collisionBall == null)//没有碰撞球
            {
                freeBallBool = true;
            }
            else if (gamePlayModel.edgeBallNum.Count <= 0)
            {
                freeBallBool = true;
            }
        }
        // Transfers pocketed object balls to ballDicRemove keyed by number. ContainsKey skips a
        // repeat, and a ball missing from ballDic would make the indexer throw.
        foreach (var item in gamePlayModel.potBall)
        {
            if (item.GetComponent<Ball>().ballModel.ballType != PoolEightBallSort.CueBall)
            {
                if (GameFactory.GetInstance().ballDicRemove.ContainsKey(item.transform.GetComponent<Ball>().ballModel.ballNum) == false)
                {
                    GameFactory.GetInstance().ballDicRemove.Add(item.transform.GetComponent<Ball>().ballModel.ballNum, GameFactory.GetInstance().ballDic[item.transform.GetComponent<Ball>().ballModel.ballNum]);
                    GameFactory.GetInstance().ballDic.Remove(item.transform.GetComponent<Ball>().ballModel.ballNum);
                }
            }
        }
        // Below 23 play continues unless the last round ends without a pocket.
        if (rulePocketSum < 23)//还没进完
        {
            // In the last round a pocketing shot still continues as GoOn.
            if (gamePlayModel.twentyThreeCurrentRound == gamePlayModel.twentyThreeRound)//如果是最后一轮
            {
                if (goOnBool)//玩家进球
                {
                    GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                    GameFactory.GetInstance().playModeBefore = PlayMode.ChooseBall;
                    GameFactory.GetInstance().change = Change.GoOn;
                    GameFactory.GetInstance().changeDroitOtherTwentyThree();
                }
                else//玩家没进球
                {
                    
                    // With playerModelAnother.ownerBool false the round is decided now; when it is
                    // true play passes as a free ball or a normal change.
                    if (GameFactory.GetInstance().playerModelAnother.ownerBool==false)//当前不是这个玩家
                    {
                        // Decided in order: higher total, then more balls, then the larger top
                        // ball number. An equal top number goes to playerModelAnother because that
                        // test is strict, and zero balls on both sides goes to playerModel.
                        // Example: 15 each with lists {8, 7} and {9, 6}: counts tie and 9 beats 8,
                        // so playerModelAnother wins.
                        if (GameFactory.GetInstance().playerModel.twentyThreeFraction> rulePocketSum)
                        {
                            GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModel.uid;
                            GameFactory.GetInstance().roundOver(false);
                        }
                        else if (GameFactory.GetInstance().playerModel.twentyThreeFraction < rulePocketSum)
                        {
                            GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModelAnother.uid;
                            GameFactory.GetInstance().roundOver(false);
                        }
                        else if (GameFactory.GetInstance().playerModel.twentyThreeFraction == rulePocketSum)
                        {
                            if (GameFactory.GetInstance().playerModel.twentyThreeList.Count > GameFactory.GetInstance().playerModelAnother.twentyThreeList.Count)
                            {

                                GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModel.uid;
                                GameFactory.GetInstance().roundOver(false);
                            }
                            else if (GameFactory.GetInstance().playerModel.twentyThreeList.Count < GameFactory.GetInstance().playerModelAnother.twentyThreeList.Count)
                            {
                                GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModelAnother.uid;
                                GameFactory.GetInstance().roundOver(false);
                            }
                            else if (GameFactory.GetInstance().playerModel.twentyThreeList.Count == GameFactory.GetInstance().playerModelAnother.twentyThreeList.Count)
                            {
                                if (GameFactory.GetInstance().playerModel.twentyThreeList.Count == 0)
                                {
                                    GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModel.uid;
                                    GameFactory.GetInstance().roundOver(false);
                                }
                                else
                                {
                                    // After an ascending sort the last element is the largest ball
                                    // number each side pocketed.
                                    GameFactory.GetInstance().playerModel.twentyThreeList.Sort();
                                    GameFactory.GetInstance().playerModelAnother.twentyThreeList.Sort();
                                    if (GameFactory.GetInstance().playerModel.twentyThreeList[GameFactory.GetInstance().playerModel.twentyThreeList.Count - 1]
                                        > GameFactory.GetInstance().playerModelAnother.twentyThreeList[GameFactory.GetInstance().playerModelAnother.twentyThreeList.Count - 1])
                                    {
                                        GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModel.uid;
                                        GameFactory.GetInstance().roundOver(false);
                                    }
                                    else
                                    {
                                        GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModelAnother.uid;
                                        GameFactory.GetInstance().roundOver(false);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        if (freeBallBool)//自由球
                        {
                            GameFactory.GetInstance().change = Change.FreeBall;
                            // The cue ball is moved to the free-ball spot before
                            // changeDroitOtherTwentyThree runs.
                            GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-1.2f, Config.ballHigh, 0f);
                            GameFactory.GetInstance().changeDroitOtherTwentyThree();
                        }
                        else
                        {
                            GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                            GameFactory.GetInstance().playModeBefore = PlayMode.ChooseBall;
                            GameFactory.GetInstance().change = Change.Common;
                            GameFactory.GetInstance().changeDroitOtherTwentyThree();
                        }
                    }
                }
            }
            else
            {
                // Earlier rounds: GoOn after a pocket, FreeBall for the free-ball cases, otherwise
                // Common; every branch hands over through changeDroitOtherTwentyThree.
                if (goOnBool)//玩家进球
                {
                    GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                    GameFactory.GetInstance().playModeBefore = PlayMode.ChooseBall;
                    GameFactory.GetInstance().change = Change.GoOn;
                    GameFactory.GetInstance().changeDroitOtherTwentyThree();
                }
                else if (freeBallBool)//自由球
                {
                    GameFactory.GetInstance().change = Change.FreeBall;
                    GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-1.2f, Config.ballHigh, 0f);
                    GameFactory.GetInstance().changeDroitOtherTwentyThree();
                }
                else
                {
                    GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                    GameFactory.GetInstance().playModeBefore = PlayMode.ChooseBall;
                    GameFactory.GetInstance().change = Change.Common;
                    GameFactory.GetInstance().changeDroitOtherTwentyThree();
                }

            }
        }
        else if (rulePocketSum == 23)//全部进完
        {
            // Exactly 23 wins for this side. Example: stored 20 plus ball 3.
            GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModelAnother.uid;
            GameFactory.GetInstance().roundOver(false);
        }
        else if (rulePocketSum > 23)//超过23分
        {
            // Past 23 the other player wins. Example: stored 19 plus balls 3 and 2 makes 24.
            GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModel.uid;
            GameFactory.GetInstance().roundOver(false);
        }
        // Always runs, after roundOver as well, so the next shot starts with empty shot data.
        reInit();
    }
    /// <summary>
    /// Resets what EndStrike read: the collision ball, edge hits and pocketed balls, both rotation
    /// offsets, and the cueBallExceed and lineFreeRuleBool flags.
    /// </summary>
    public void reInit()
    {
        GameFactory.GetInstance().gamePlayModel.collisionBall = null;
        GameFactory.GetInstance().gamePlayModel.edgeBallNum.Clear();
        GameFactory.GetInstance().gamePlayModel.potBall.Clear();
        GameFactory.GetInstance().rotateBallPos = Vector3.zero;
        GameFactory.GetInstance().gameUI.GetComponent<RotateBall>().rotateBall = Vector3.zero;
        GameFactory.GetInstance().gamePlayModel.cueBallExceed = false;
        GameFactory.GetInstance().gamePlayModel.lineFreeRuleBool = false;
    }
}
