/*
 * Settles a shot by the playerModel side in a game where pocketed object balls score their numbers
 * toward exactly 23. EndStrike adds the distinct object balls in potBall to the stored score as a
 * local total. It records them in the player's twentyThreeList and moves them from ballDic to
 * ballDicRemove. Exactly 23 wins and over 23 loses. Below 23, play either passes on through
 * changeDroitTwentyThree or, in the last round, may end by comparing both players. reInit then
 * clears the per-shot data in gamePlayModel so the next shot starts empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PotTwentyThree
{
    /// <summary>
    /// Read fresh from GameFactory at the start of each EndStrike.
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
        // goOnBool means the shooter keeps the table; a pocketed cue ball or an empty potBall
        // clears it. freeBallBool means the next turn starts as FreeBall with the cue ball moved
        // to (-1.2, Config.ballHigh, 0).
        bool goOnBool = true;
        bool freeBallBool = false;
        GameFactory.GetInstance().gamePlayModel.serveCueBall=true;//击球完成,当前玩家选择白球出球状态开始
        // Local running total starting from the stored score; this method does not write it back.
        int rulePocketSum = GameFactory.GetInstance().playerModel.twentyThreeFraction;
        //判断当前击球玩家是否进球
        if (gamePlayModel.potBall.Count > 0)//进球
        {
            // Distinct keeps a ball listed more than once in potBall from scoring twice. Example:
            // stored 12, with ball 5 listed twice and ball 4, gives 21.
            foreach (var item in gamePlayModel.potBall.Distinct())
            {
                // A pocketed cue ball gives a free ball and ends the run, even if object balls
                // dropped on the same shot; those still score.
                if (item.transform.GetComponent<Ball>().ballModel.ballType == PoolEightBallSort.CueBall)
                {
                    freeBallBool = true;
                    goOnBool = false;
                }
                else
                {
                    rulePocketSum += item.transform.GetComponent<Ball>().ballModel.ballNum;
                    // Every pocketed object ball is recorded once, because on the last round the
                    // ball count and highest ball number break ties on score.
                    GameFactory.GetInstance().playerModel.twentyThreeList.Add(item.transform.GetComponent<Ball>().ballModel.ballNum);
                }
            }
        }
        else
        {
            goOnBool = false;
            // Nothing pocketed never continues the turn; hitting no ball, or leaving edgeBallNum
            // empty, also gives a free ball, otherwise the turn passes normally.
            if (gamePlayModel.collisionBall == null)//没有碰撞球
            {
                freeBallBool = true;
            }
            else if (gamePlayModel.edgeBallNum.Count <= 0)
            {
                freeBallBool = true;
            }
        }
        // Moves each pocketed object ball from ballDic to ballDicRemove under its number. The
        // ContainsKey check keeps a repeat in potBall from adding the same key twice, and the ball
        // must still be in ballDic or the indexer throws.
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
        // Below 23 the game goes on unless this is the last round and the shooter failed to
        // pocket.
        if (rulePocketSum < 23)//还没进完
        {
            // Last round: a pocketing shot continues as GoOn. Otherwise, if playerModel.ownerBool
            // is false the round ends on the scores below; if it is true the turn passes as a free
            // ball or a normal change.
            if (gamePlayModel.twentyThreeCurrentRound == gamePlayModel.twentyThreeRound)//如果是最后一轮
            {
                if (goOnBool)//玩家进球
                {
                    GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                    GameFactory.GetInstance().playModeBefore = PlayMode.ChooseBall;
                    GameFactory.GetInstance().change = Change.GoOn;
                    GameFactory.GetInstance().changeDroitTwentyThree();
                }
                else//玩家没进球
                {
                    GameFactory.GetInstance().OnGUI += "GameFactory.GetInstance().playerModel.ownerBool+=" + GameFactory.GetInstance().playerModel.ownerBool;
                    if (GameFactory.GetInstance().playerModel.ownerBool==false)//当前不是这个玩家
                    {
                        // Decided in order: higher total, then more balls in twentyThreeList, then
                        // the larger top ball number, with a tie there going to playerModel; equal
                        // counts of zero go to playerModelAnother. Example: 10 against 10 with
                        // lists {3, 7} and {4, 6}: counts tie at 2 and 7 beats 6, so playerModel
                        // wins.
                        if (rulePocketSum>GameFactory.GetInstance().playerModelAnother.twentyThreeFraction)
                        {
                            GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModel.uid;
                            GameFactory.GetInstance().roundOver(false);
                        }
                        else if (rulePocketSum<GameFactory.GetInstance().playerModelAnother.twentyThreeFraction)
                        {
                            GameFactory.GetInstance().gamePlayModel.winnerUsercode =GameFactory.GetInstance().playerModelAnother.uid;
                            GameFactory.GetInstance().roundOver(false);
                        }
                        else if (rulePocketSum == GameFactory.GetInstance().playerModelAnother.twentyThreeFraction)
                        {
                            if (GameFactory.GetInstance().playerModel.twentyThreeList.Count > GameFactory.GetInstance().playerModelAnother.twentyThreeList.Count)
                            {
                                GameFactory.GetInstance().gamePlayModel.winnerUsercode =GameFactory.GetInstance().playerModel.uid;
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
                                    GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModelAnother.uid;
                                    GameFactory.GetInstance().roundOver(false);
                                }
                                else 
                                {
                                    // An ascending sort puts each player's largest ball number
                                    // last, which is the element compared.
                                    GameFactory.GetInstance().playerModel.twentyThreeList.Sort();
                                    GameFactory.GetInstance().playerModelAnother.twentyThreeList.Sort();
                                    if (GameFactory.GetInstance().playerModel.twentyThreeList[GameFactory.GetInstance().playerModel.twentyThreeList.Count - 1]
                                        >= GameFactory.GetInstance().playerModelAnother.twentyThreeList[GameFactory.GetInstance().playerModelAnother.twentyThreeList.Count - 1])
                                    {
                                        GameFactory.GetInstance().gamePlayModel.winnerUsercode =GameFactory.GetInstance().playerModel.uid;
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
                            // changeDroitTwentyThree runs, so the next turn finds it there.
                            GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-1.2f, Config.ballHigh, 0f);
                            GameFactory.GetInstance().changeDroitTwentyThree();
                        }
                        else
                        {
                            GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                            GameFactory.GetInstance().playModeBefore = PlayMode.ChooseBall;
                            GameFactory.GetInstance().change = Change.Common;
                            GameFactory.GetInstance().changeDroitTwentyThree();
                        }
                        
                    }
                }
            }
            else
            {
                // Earlier rounds: pocketing continues the turn as GoOn, the free-ball cases above
                // give FreeBall, and anything else is Common; every branch hands over through
                // changeDroitTwentyThree.
                if (goOnBool)//玩家进球
                {
                    GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                    GameFactory.GetInstance().playModeBefore = PlayMode.ChooseBall;
                    GameFactory.GetInstance().change = Change.GoOn;
                    GameFactory.GetInstance().changeDroitTwentyThree();
                }
                else if (freeBallBool)//自由球
                {
                    GameFactory.GetInstance().change = Change.FreeBall;
                    GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-1.2f, Config.ballHigh, 0f);
                    GameFactory.GetInstance().changeDroitTwentyThree();
                }
                else
                {
                    GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                    GameFactory.GetInstance().playModeBefore = PlayMode.ChooseBall;
                    GameFactory.GetInstance().change = Change.Common;
                    GameFactory.GetInstance().changeDroitTwentyThree();
                }
                
            }
        }
        else if (rulePocketSum == 23)//全部进完
        {
            // Reaching exactly 23 wins at once for playerModel. Example: stored 18 plus ball 5.
            GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModel.uid;
            GameFactory.GetInstance().roundOver(false);
        }
        else if (rulePocketSum>23)//超过23分
        {
            // Going past 23 hands the win to playerModelAnother. Example: stored 20 plus ball 5
            // makes 25.
            GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModelAnother.uid;
            GameFactory.GetInstance().roundOver(false);
        }
        // Runs on every path, after roundOver too, so no pocket, hit or rotation data carries into
        // the next shot.
        reInit();
    }
    /// <summary>
    /// Clears what EndStrike read: the collision ball, edge hits and pocketed balls, the rotation
    /// offsets in GameFactory and in the RotateBall UI component, and the cueBallExceed and
    /// lineFreeRuleBool flags.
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
