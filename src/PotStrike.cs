/*
 * Decides the outcome of the local player's eight-ball shot once the balls stop. EndStrike reads
 * the shot record in the shared game model (potted balls, first ball struck, cushion contacts,
 * whether the break is done) and picks a Change value on the shared GameFactory. It takes one of
 * three paths: the break, a shot with no valid first contact, or a normal shot. A final block then
 * keeps the turn, hands it over through changeDroit, or, when the black eight was potted, leaves
 * the round to roundOver. removePotBall moves potted object balls out of the live ball dictionary,
 * sortNum asks whether the player's group still has balls there, and reInit is the last step,
 * sharing the opponent path's reset.
 */
using UnityEngine;

/// <summary>
/// 本人击球后的八球规则判断（对手击球由 PotAnother 判断）
/// </summary>
public class PotStrike
{
    /// <summary>
    /// Cached from the factory at the start of EndStrike; removePotBall reads it, so it is only set
    /// once EndStrike has begun.
    /// </summary>
    private GamePlayModel gamePlayModel;

    /// <summary>
    /// 击球后判断规则
    /// </summary>
    public void EndStrike()
    {
        this.gamePlayModel = GameFactory.GetInstance().gamePlayModel;

        //默认设置为交换击球权判断
        GameFactory.GetInstance().change = Change.Common;
        //默认为交换击球权
        bool isChangeHitRight = true;
        //是否打进黑八(开球)
        bool intoBlackEight = false;
        //是否打进母球
        bool intoCueBall = false;
        //进球花色是否一致
        bool lineNormalBool = true;
        //击球后是否打进黑八
        bool putBlackEightBool = false;
        //进球中是否有选中花色
        bool isSort = false;
        //是否已经结束本局
        bool OverBlack = false;
        //进洞的花色
        PoolEightBallSort Sort = PoolEightBallSort.Null;

        // serveCueBall stays false until a shot passes through the handover block below, which
        // sets it true, so this branch handles the break.
        if (!gamePlayModel.serveCueBall)
        {
            //开球
            if (gamePlayModel.potBall.Count > 0)
            {
                bool startCueBallIn = false;
                // The startCueBallIn check depends on list order: a colored ball listed before the
                // cue ball sets GoOn and one after it does not. A later LineFreeBall or Common
                // overwrites this whenever the cue ball or the black went in.
                for (int i = 0; i < gamePlayModel.potBall.Count; i++)
                {
                    PoolEightBallSort type = gamePlayModel.potBall[i].GetComponent<Ball>().ballModel.ballType;
                    if (type == PoolEightBallSort.BlackEight)
                    {
                        intoBlackEight = true;
                    }
                    else if (type == PoolEightBallSort.CueBall)
                    {
                        startCueBallIn = true;
                    }
                    else if (!startCueBallIn)
                    {
                        //开球进球 继续击球
                        GameFactory.GetInstance().change = Change.GoOn;
                    }
                }
                if (intoBlackEight)
                {
                    //开球进黑八 黑八摆回开球区
                    GameFactory.GetInstance().gamePlayModel.putBlackBall = true;
                    // Key 8 is put back at x 0.7 and the cue ball at key 0 is made kinematic and a
                    // trigger. This branch skips removePotBall, so the potted balls stay in
                    // ballDic.
                    GameFactory.GetInstance().ballDic[8].transform.position = new Vector3(0.7f, Config.ballHigh, 0.0f);
                    GameFactory.GetInstance().ballDic[0].transform.GetComponent<Rigidbody>().isKinematic = true;
                    GameFactory.GetInstance().ballDic[0].transform.GetComponent<SphereCollider>().isTrigger = true;
                    isChangeHitRight = false;
                    GameFactory.GetInstance().change = startCueBallIn ? Change.LineFreeBall : Change.Common;
                }
                else
                {
                    if (startCueBallIn)
                    {
                        //开球进母球 线后自由球
                        isChangeHitRight = false;
                        GameFactory.GetInstance().change = Change.LineFreeBall;
                    }
                    removePotBall();
                }
            }
            else
            {
                //开球未进球: 未碰球线后自由球, 否则交换
                isChangeHitRight = false;
                // A break that pots nothing gives the opponent a free ball behind the line if no
                // ball was touched, and a plain swap otherwise.
                GameFactory.GetInstance().change = gamePlayModel.collisionBall == null ? Change.LineFreeBall : Change.Common;
            }
        }
        else if (gamePlayModel.lineFreeRuleBool || gamePlayModel.collisionBall == null)
        {
            //线后自由球先击打线后球 或 白球未碰球
            isChangeHitRight = false;
            // When lineFreeRuleBool is set or the cue ball touched nothing, the opponent gets a
            // free ball.
            GameFactory.GetInstance().change = Change.FreeBall;
        }
        else
        {
            // firstType is the group of the first ball the cue ball struck, and every case below
            // branches on it.
            PoolEightBallSort firstType = gamePlayModel.collisionBall.GetComponent<Ball>().ballModel.ballType;
            for (int i = 0; i < gamePlayModel.potBall.Count; i++)
            {
                PoolEightBallSort type = gamePlayModel.potBall[i].GetComponent<Ball>().ballModel.ballType;
                if (type == PoolEightBallSort.BlackEight)
                {
                    putBlackEightBool = true;
                }
                else if (type == PoolEightBallSort.CueBall)
                {
                    intoCueBall = true;
                }
                else
                {
                    //花色不一致
                    if (Sort == PoolEightBallSort.Null)
                    {
                        // Sort keeps the first object-ball group potted, and any later different
                        // group clears lineNormalBool. Example: solid then stripe gives Sort Solid
                        // and lineNormalBool false.
                        Sort = type;
                    }
                    else if (Sort != type)
                    {
                        lineNormalBool = false;
                    }
                    //进了自己的花色
                    if (GameFactory.GetInstance().playerModel.sort == type)
                    {
                        isSort = true;
                    }
                }
            }
            if (putBlackEightBool)
            {
                //进黑八: 只有先碰黑八、已清完自己花色且未进母球才赢
                OverBlack = true;
                isChangeHitRight = false;
                // sortNum reads ballDic, which still holds this shot's potted balls because this
                // path never calls removePotBall. Potting the last own ball together with the
                // black therefore still counts as a ball left, and the round is lost.
                if (firstType == PoolEightBallSort.BlackEight && GameFactory.GetInstance().playerModel.sort != PoolEightBallSort.Null && !sortNum() && !intoCueBall)
                {
                    GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModel.uid;
                    GameFactory.GetInstance().roundOver(true);
                    GameFactory.GetInstance().gamePlayModel.eightBallEnter = true;   //播放特效
                }
                else
                {
                    // Any other black-eight pot loses the round: a toast, the opponent's uid as
                    // winner, then roundOver(false).
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.wuRuFoul);
                    GameFactory.GetInstance().gamePlayModel.winnerUsercode = GameFactory.GetInstance().playerModelAnother.uid;
                    GameFactory.GetInstance().roundOver(false);
                }
            }
            else if (firstType == PoolEightBallSort.BlackEight)
            {
                //先碰黑八未进黑八: 只剩黑八且碰库未进母球时普通交换, 否则自由球
                isChangeHitRight = false;
                // Example: own group cleared, black struck first, nothing potted and a ball
                // reached a cushion gives a plain swap; own balls left or no cushion contact gives
                // a free ball.
                if (gamePlayModel.potBall.Count == 0 && gamePlayModel.edgeBallNum.Count > 0
                    && GameFactory.GetInstance().playerModel.sort != PoolEightBallSort.Null && !sortNum())
                {
                    GameFactory.GetInstance().change = Change.Common;
                }
                else
                {
                    GameFactory.GetInstance().change = Change.FreeBall;
                }
            }
            else if (gamePlayModel.potBall.Count > 0)
            {
                //先碰其他球并进球
                if (intoCueBall)
                {
                    isChangeHitRight = false;
                    GameFactory.GetInstance().change = Change.FreeBall;
                }
                else if (GameFactory.GetInstance().playerModel.sort == PoolEightBallSort.Null)
                {
                    //未选花色: 进球花色一致且与先碰球一致, 或混进时按先碰球定花色
                    if (!lineNormalBool || Sort == firstType)
                    {
                        // Examples with no group chosen: first hit stripe and only stripes potted
                        // gives stripe; first hit solid with solid and stripe potted gives solid
                        // from firstType; first hit stripe with only solids potted swaps turns.
                        // Because isChangeHitRight stays true here, the player keeps the turn.
                        GameFactory.GetInstance().playerModel.sort = lineNormalBool ? Sort : firstType;
                        GameFactory.GetInstance().chooseColor();
                    }
                    else
                    {
                        isChangeHitRight = false;
                        GameFactory.GetInstance().change = Change.Common;
                    }
                }
                else if (firstType != GameFactory.GetInstance().playerModel.sort)
                {
                    //第一个碰撞球非选中花色
                    isChangeHitRight = false;
                    GameFactory.GetInstance().change = Change.FreeBall;
                }
                else if (!isSort)
                {
                    //进的球无选中花色
                    isChangeHitRight = false;
                    GameFactory.GetInstance().change = Change.Common;
                }
                // Reached after every case of this branch, fouls included. removePotBall skips the
                // cue ball, so only potted object balls leave ballDic.
                removePotBall();
            }
            else
            {
                //先碰其他球未进球: 先碰的是自己花色(或未选花色)且碰库时交换, 否则自由球
                isChangeHitRight = false;
                // An unset group accepts any first contact. Otherwise the first ball must be the
                // player's own group, and a cushion contact is also needed to avoid a free ball.
                if ((GameFactory.GetInstance().playerModel.sort == PoolEightBallSort.Null || GameFactory.GetInstance().playerModel.sort == firstType)
                    && gamePlayModel.edgeBallNum.Count > 0)
                {
                    GameFactory.GetInstance().change = Change.Common;
                }
                else
                {
                    GameFactory.GetInstance().change = Change.FreeBall;
                }
            }
        }
        //已经处理完的规则
        if (!intoBlackEight)
        {
            // Only the break sets intoBlackEight, so a black dropped on the break gets neither
            // changeDroit nor a cue-ball move here; only reInit runs.
            if (isChangeHitRight)
            {
                //进球继续击球
                GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                GameFactory.GetInstance().playModeBefore = PlayMode.ChooseBall;
                // Keeping the turn overrides whatever Change was chosen above with GoOn.
                GameFactory.GetInstance().change = Change.GoOn;
                GameFactory.GetInstance().gamePlayModel.serveCueBall = true;
                GameFactory.GetInstance().changeDroit();
            }
            else if (!OverBlack)
            {
                // A black potted on a normal shot sets OverBlack and roundOver has already run, so
                // no handover happens. Otherwise both free-ball kinds park the cue ball at x -1.2
                // before handing over, while a Common swap leaves it where it stopped.
                if (GameFactory.GetInstance().change == Change.FreeBall || GameFactory.GetInstance().change == Change.LineFreeBall)
                {
                    GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-1.2f, Config.ballHigh, 0.0f);
                }
                // Setting serveCueBall on this handover path and on the keep-turn path stops the
                // next shot from being treated as a break.
                GameFactory.GetInstance().gamePlayModel.serveCueBall = true;
                GameFactory.GetInstance().changeDroit();
            }
        }
        // Runs on every path, including a finished round.
        reInit();
    }

    /// <summary>
    /// 进洞的球(母球除外)移入删除列表
    /// </summary>
    private void removePotBall()
    {
        foreach (GameObject ball in gamePlayModel.potBall)
        {
            int num = ball.GetComponent<Ball>().ballModel.ballNum;
            // ContainsKey stops Add from throwing when a ball number is already in ballDicRemove.
            // The cue ball is never moved, so key 0 stays in ballDic.
            if (ball.GetComponent<Ball>().ballModel.ballType != PoolEightBallSort.CueBall && !GameFactory.GetInstance().ballDicRemove.ContainsKey(num))
            {
                GameFactory.GetInstance().ballDicRemove.Add(num, GameFactory.GetInstance().ballDic[num]);
                GameFactory.GetInstance().ballDic.Remove(num);
            }
        }
    }

    /// <summary>
    /// 台面上是否还有自己花色的球
    /// </summary>
    private static bool sortNum()
    {
        // Returns true at the first remaining ball of the player's group and false for an empty
        // ballDic. With the group still Null it compares against Null.
        foreach (GameObject ball in GameFactory.GetInstance().ballDic.Values)
        {
            if (ball.GetComponent<Ball>().ballModel.ballType == GameFactory.GetInstance().playerModel.sort)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 新的一杆前重置(与对手击球后的重置相同)
    /// </summary>
    public void reInit()
    {
        // Delegating to potAnother makes the reset after this player's shot the same as the one
        // after the opponent's.
        GameFactory.GetInstance().potAnother.reInit();
    }
}
