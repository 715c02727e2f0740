/*
 * Applies game-state changes to the scene on Unity's main thread. Each frame, Update polls boolean
 * flags on GameFactory.GetInstance().gamePlayModel and runs the matching scene and UI work. Most
 * flags are cleared as soon as they are handled, so the work runs once. Some are held until a
 * condition holds: all balls stopped, one second passed, the network up, or the game-over
 * animation done. Ball sync parses changeObjectString and moves balls between ballDic (on the
 * table) and ballDicRemove (off the table). Strike replay and cue-ball placement run as short
 * coroutine chains that end by setting GameFactory's playMode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using LitJson;
using System.IO;
using System;

/// <summary>
/// One instance polls and applies the shared gamePlayModel flags. It keeps only the UI anchor and a
/// one-second start-up timer as its own state; everything else it reads and writes through the
/// GameFactory singleton.
/// </summary>
public class SocketRespond : MonoBehaviour
{
    /// <summary>
    /// The "Room" child of the home page UI, looked up once in Start. The loginOneMsg branch in
    /// Update finds the Title_Bg/UserName label and the Title_Bg/Head transform under it. Unity
    /// runs Start before the first Update, so it is set before that branch can use it.
    /// </summary>
    GameObject homePage_Message;

    /// <summary>
    /// Turns true once the one-second countdown in second has run out. It then stays true, because
    /// second is clamped at 0 and nothing here resets it.
    /// </summary>
    bool secondBool;
    /// <summary>
    /// Seconds left before secondBool opens. At 60 fps it takes about 60 frames of Time.deltaTime
    /// to reach 0.
    /// </summary>
    float second = 1;
    void Start()
    {
        // Transform.Find matches a direct child by name. The result is null, and .gameObject
        // throws, if the home page UI has no child named "Room".
        homePage_Message = GameFactory.GetInstance().homePageUI.transform.Find("Room").gameObject;
    }
    /// <summary>
    /// The blocks below run in a fixed order each frame. If several flags are set in the same
    /// frame, they are handled in that order. For example, a strike replay starts before a turn
    /// change is considered.
    /// </summary>
    void Update()
    {
        // Counts down the start-up delay. The joinMemoryRoom owner path and the
        // joinPlayerCreateMemoryRoom branch both check secondBool, so they wait until at least one
        // second after this component starts.
        if (second > 0)
        {
            second -= Time.deltaTime;
            secondBool = false;
        }
        else
        {
            // Clamps at zero so the timer never goes negative, and it stays open from here on.
            second = 0;
            secondBool = true;
        }
        // Handles the first login message. It clears the flag, writes the player's name into the
        // header label, and asks InitGame to load the head image into the Head transform. It then
        // raises tipsModel.loginOne for whatever reads that flag.
        if (GameFactory.GetInstance().gamePlayModel.loginOneMsg)
        {
            GameFactory.GetInstance().gamePlayModel.loginOneMsg = false;
            homePage_Message.transform.Find("Title_Bg").Find("UserName").GetComponent<UILabel>().text = GameFactory.GetInstance().playerModel.playerName;
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().loadHead(GameFactory.GetInstance().playerModel, homePage_Message.transform.Find("Title_Bg").Find("Head"));
            GameFactory.GetInstance().tipsModel.loginOne = true;
        }
        // Handles a later login message. After login() it raises tipsModel.gameStart, but only
        // when gameCode is 0.
        if (GameFactory.GetInstance().gamePlayModel.loginMsg)
        {
            GameFactory.GetInstance().gamePlayModel.loginMsg = false;
            login();
            if (GameFactory.GetInstance().gameCode == 0)
            {
                GameFactory.GetInstance().tipsModel.gameStart = true;
            }
        }
        // A strike from elsewhere is replayed locally: showStrikeBall restores the recorded cue
        // and ball poses, then hits after a delay.
        if (GameFactory.GetInstance().gamePlayModel.strike)
        {
            GameFactory.GetInstance().gamePlayModel.strike = false;
            showStrikeBall();
        }
        // The turn-change sync waits for the table to come to rest. This flag is not cleared until
        // no ball in ballDic is moving, so the block is re-checked on every frame while any ball
        // still has line speed.
        if (GameFactory.GetInstance().gamePlayModel.change)
        {
            bool allStopped = true;
            foreach (GameObject ballOne in GameFactory.GetInstance().ballDic.Values)
            {
                BallModel ballModel = ballOne.transform.GetComponent<Ball>().ballModel;
                // A single ball with a positive Formula.lineSpeed is enough to postpone the whole
                // change to a later frame.
                if (Formula.lineSpeed(ballModel.lineDirection) > 0)
                {
                    allStopped = false;
                }
            }
            if (allStopped)
            {
                GameFactory.GetInstance().gamePlayModel.change = false;
                List<int> removeKeys = new List<int>();
                // The message is used two ways. It is parsed once here for values, and the raw
                // string is searched directly to test which keys exist.
                JsonData jsonMessage = JsonMapper.ToObject(GameFactory.GetInstance().gamePlayModel.changeObjectString);
                // Ball ids 0 to 15 are checked. Because the test wraps the id in quotes, id 1
                // looks for "1" with its quotes and does not match "10" or "1Pos". Any id with no
                // quoted key in the message is queued for removal from the table.
                for (int i = 0; i < 16; i++)
                {
                    if (!GameFactory.GetInstance().gamePlayModel.changeObjectString.Contains("\"" + i + "\""))
                    {
                        removeKeys.Add(i);
                    }
                    // An "<id>Pos" key carries the ball's position as an '@'-separated string,
                    // which stringToVect3 parses. A ball that was off the table is first moved
                    // back from ballDicRemove into ballDic, then placed.
                    if (GameFactory.GetInstance().gamePlayModel.changeObjectString.Contains("\"" + i + "Pos\""))
                    {
                        if (!GameFactory.GetInstance().ballDic.ContainsKey(i))
                        {
                            // Add comes before Remove and the later lookup, so ballDic[i] refers
                            // to the same GameObject that was just taken from ballDicRemove.
                            GameFactory.GetInstance().ballDic.Add(i, GameFactory.GetInstance().ballDicRemove[i]);
                            GameFactory.GetInstance().ballDicRemove.Remove(i);
                            // The returned ball is made kinematic and a trigger, so it stays at
                            // the position sent in the message instead of being moved by physics.
                            GameFactory.GetInstance().ballDic[i].transform.position = stringToVect3((string)jsonMessage[i + "Pos"]);
                            GameFactory.GetInstance().ballDic[i].GetComponent<Rigidbody>().isKinematic = true;
                            GameFactory.GetInstance().ballDic[i].GetComponent<SphereCollider>().isTrigger = true;
                        }
                        else
                        {
                            // A ball already on the table is only repositioned. Its Rigidbody and
                            // collider settings are left as they are.
                            GameFactory.GetInstance().ballDic[i].transform.position = stringToVect3((string)jsonMessage[i + "Pos"]);
                        }
                    }
                }
                // Appends the removal count to the GameFactory.OnGUI text. The loop below appends
                // one ContainsKey result per removed id.
                GameFactory.GetInstance().OnGUI += "count=" + removeKeys.Count;
                // Each id missing from the message is moved from ballDic into ballDicRemove. Ids
                // already in ballDicRemove are skipped, so Dictionary.Add never sees a duplicate
                // key.
                for (int i = 0; i < removeKeys.Count; i++)
                {
                    GameFactory.GetInstance().OnGUI += "removeKeys=" + GameFactory.GetInstance().ballDicRemove.ContainsKey(removeKeys[i]);
                    if (!GameFactory.GetInstance().ballDicRemove.ContainsKey(removeKeys[i]))
                    {
                        GameFactory.GetInstance().OnGUI += "---removeKeys=  ";
                        GameFactory.GetInstance().ballDicRemove.Add(removeKeys[i], GameFactory.GetInstance().ballDic[removeKeys[i]]);
                        if (GameFactory.GetInstance().ballDic.ContainsKey(removeKeys[i]))
                        {
                            GameFactory.GetInstance().ballDic.Remove(removeKeys[i]);
                        }
                        // A removed ball is placed at one fixed point and made a non-kinematic,
                        // non-trigger body, so physics acts on it again there.
                        GameFactory.GetInstance().ballDicRemove[removeKeys[i]].transform.position = new Vector3(-1.2f, 0.6f, 0.65f);
                        GameFactory.GetInstance().ballDicRemove[removeKeys[i]].GetComponent<Rigidbody>().isKinematic = false;
                        GameFactory.GetInstance().ballDicRemove[removeKeys[i]].GetComponent<SphereCollider>().isTrigger = false;
                    }
                }
                // The value under the local player's uid lists that player's balls. For example,
                // "Ball3,Ball7" loses "Ball" to give "3,7", is wrapped to "[3,7]", parses to the
                // list {3, 7}, and twentyThreeFraction becomes 10. An empty value keeps the
                // previous list and score.
                if (jsonMessage.Keys.Contains(GameFactory.GetInstance().playerModel.uid))
                {
                    string json = (string)jsonMessage[GameFactory.GetInstance().playerModel.uid];
                    if (!json.Equals(string.Empty))
                    {
                        json = json.Replace("Ball", string.Empty);
                        json = "[" + json + "]";
                        GameFactory.GetInstance().playerModel.twentyThreeList = JsonMapper.ToObject<List<int>>(json);
                        // The sum is reset before the loop, so it always equals the total of the
                        // list just parsed and never builds up across messages.
                        GameFactory.GetInstance().playerModel.twentyThreeFraction = 0;
                        for (int i = 0; i < GameFactory.GetInstance().playerModel.twentyThreeList.Count; i++)
                        {
                            GameFactory.GetInstance().playerModel.twentyThreeFraction += GameFactory.GetInstance().playerModel.twentyThreeList[i];
                        }
                    }
                }
                // The same parse and sum as above, applied to the opponent's uid and
                // playerModelAnother.
                if (jsonMessage.Keys.Contains(GameFactory.GetInstance().playerModelAnother.uid))
                {
                    string json = (string)jsonMessage[GameFactory.GetInstance().playerModelAnother.uid];
                    if (!json.Equals(string.Empty))
                    {
                        json = json.Replace("Ball", string.Empty);
                        json = "[" + json + "]";
                        GameFactory.GetInstance().playerModelAnother.twentyThreeList = JsonMapper.ToObject<List<int>>(json);
                        GameFactory.GetInstance().playerModelAnother.twentyThreeFraction = 0;
                        for (int i = 0; i < GameFactory.GetInstance().playerModelAnother.twentyThreeList.Count; i++)
                        {
                            GameFactory.GetInstance().playerModelAnother.twentyThreeFraction += GameFactory.GetInstance().playerModelAnother.twentyThreeList[i];
                        }
                    }
                }
                // Called after both players' lists and sums are updated, so the title progress
                // reflects this message.
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().changeTitleProgress();
                //置位旋转的球
                GameFactory.GetInstance().rotateBallPos.x = 0;
                // Resetting rotateBallPos to (0, 0) means strikeAfterWait takes the Ball.power
                // path on the next strike, unless something sets a nonzero value first.
                GameFactory.GetInstance().rotateBallPos.y = 0;
                // The cue ball, id 0, is frozen as a kinematic trigger while the new turn is set
                // up. This line expects id 0 to be in ballDic.
                GameFactory.GetInstance().ballDic[0].transform.GetComponent<Rigidbody>().isKinematic = true;
                GameFactory.GetInstance().ballDic[0].transform.GetComponent<SphereCollider>().isTrigger = true;
                //置位旋转的球 END
                if (GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals(GameFactory.GetInstance().playerModel.uid))
                {
                    // When the local player is the one named by changeUserCode and the change is a
                    // foul type, the camera is reset, a toast names the foul, and cueBall stages
                    // the cue ball after 0.3 s.
                    if (GameFactory.GetInstance().change != Change.Common)
                    {
                        if (!GameFactory.GetInstance().isARMode)
                        {
                            // The camera tweens to the Config start pose over Config.itweenTime,
                            // but only outside AR mode.
                            iTween.MoveTo(Camera.main.gameObject, new Vector3(Config.startNewLayPosX, Config.startNewLayPosY, Config.startNewLayPosZ), Config.itweenTime);
                            iTween.RotateTo(Camera.main.gameObject, new Vector3(Config.startNewLayRotX, Config.startNewLayRotY, Config.startNewLayRotZ), Config.itweenTime);
                        }

                        if (GameFactory.GetInstance().change == Change.FreeBall)
                        {
                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.jiQiuFoulOther);
                        }
                        else if (GameFactory.GetInstance().change == Change.LineFreeBall)
                        {
                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.kaiQiuFoulOther);
                        }
                        else if (GameFactory.GetInstance().change == Change.Common)
                        {
                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.changGuiOther);
                        }
                        cueBall();
                    }
                    else
                    {
                        // In the ordinary-change path for the local player, a strike that just
                        // ended also clears the BluetoothLE flag. It puts the cue model back at
                        // local x = 0, keeping its y and z.
                        if (GameFactory.GetInstance().playMode == PlayMode.StrikeBall)
                        {
                            GameFactory.GetInstance().blueTouthLEObj.GetComponent<BluetoothLE>().flag = string.Empty;
                            Transform qiuGan = GameFactory.GetInstance().cueObj.transform.Find("QiuGan").Find("QiuGan").Find("Model");
                            qiuGan.transform.localPosition = new Vector3(0, qiuGan.transform.localPosition.y, qiuGan.transform.localPosition.z);
                        }
                        // Picks which hit prompt is visible: a useCue value of 2 shows hitSprite.
                        // Otherwise the AR UI shows paXiaSprite and the normal UI shows
                        // readHit_Button.
                        if (GameFactory.GetInstance().isARMode)
                        {
                            if (GameFactory.GetInstance().useCue == 2)
                            {
                                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").GetComponent<ARGameUI>().paXiaSprite.SetActive(false);
                                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").GetComponent<ARGameUI>().hitBlueSprite.SetActive(false);
                                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").GetComponent<ARGameUI>().hitSprite.SetActive(true);
                            }
                            else
                            {
                                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").GetComponent<ARGameUI>().hitSprite.SetActive(false);
                                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").GetComponent<ARGameUI>().paXiaSprite.SetActive(true);
                                GameFactory.GetInstance().gameUI.transform.Find("ARGameUI").GetComponent<ARGameUI>().hitBlueSprite.SetActive(false);
                            }

                        }
                        else if (GameFactory.GetInstance().useCue == 2)
                        {
                            OnClick.instance.readHit_Button.SetActive(false);
                            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(true);
                        }
                        else
                        {
                            GameFactory.GetInstance().gameUI.GetComponent<GameUI>().hitSprite.SetActive(false);
                            OnClick.instance.readHit_Button.SetActive(true);
                        }
                        // The mode switches back to ChooseBall before cueShow, so the shown cue
                        // starts in aiming mode.
                        GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cueShow();
                    }
                }
                else if (GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals(GameFactory.GetInstance().playerModelAnother.uid))
                {
                    // When changeUserCode is the opponent, the local cue is hidden. The camera
                    // resets outside AR and a toast reports the change type. No cueBall call is
                    // made on this path.
                    if (!GameFactory.GetInstance().isARMode)
                    {
                        iTween.MoveTo(Camera.main.gameObject, new Vector3(Config.startNewLayPosX, Config.startNewLayPosY, Config.startNewLayPosZ), Config.itweenTime);
                        iTween.RotateTo(Camera.main.gameObject, new Vector3(Config.startNewLayRotX, Config.startNewLayRotY, Config.startNewLayRotZ), Config.itweenTime);
                    }
                    GameFactory.GetInstance().cueObj.SetActive(false);
                    if (GameFactory.GetInstance().change == Change.FreeBall)
                    {
                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.jiQiuFoul);
                    }
                    else if (GameFactory.GetInstance().change == Change.LineFreeBall)
                    {
                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.kaiQiuFoul);
                    }
                    else if (GameFactory.GetInstance().change == Change.Common)
                    {
                        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.changGui);
                    }
                }

                // Spectators get no turn of their own. For either free-ball type the cue ball is
                // frozen at the fixed start point, and the cue is hidden in every case.
                if (GameFactory.GetInstance().playerType == PlayerType.Spectator)
                {
                    switch (GameFactory.GetInstance().change)
                    {
                        case Change.FreeBall:
                            GameFactory.GetInstance().ballDic[0].GetComponent<Rigidbody>().isKinematic = true;
                            GameFactory.GetInstance().ballDic[0].GetComponent<SphereCollider>().isTrigger = true;
                            GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-1.2f, Config.ballHigh, 0);
                            break;
                        case Change.LineFreeBall:
                            GameFactory.GetInstance().ballDic[0].GetComponent<Rigidbody>().isKinematic = true;
                            GameFactory.GetInstance().ballDic[0].GetComponent<SphereCollider>().isTrigger = true;
                            GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-1.2f, Config.ballHigh, 0);
                            break;
                    }
                    GameFactory.GetInstance().cueObj.SetActive(false);
                }
                // The pot tracker is re-initialised for the next shot. twentyThree rooms use
                // potTwentyThree, and every other room type uses potStrike.
                if (GameFactory.GetInstance().roomModel.roomType == MatchType.twentyThree)
                {
                    GameFactory.GetInstance().potTwentyThree.reInit();
                }
                else
                {
                    GameFactory.GetInstance().potStrike.reInit();
                }
            }
        }
        // A request to choose a ball colour is passed to InitGame.showBallSort and then cleared.
        if (GameFactory.GetInstance().gamePlayModel.chooseColor)
        {
            GameFactory.GetInstance().gamePlayModel.chooseColor = false;
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showBallSort();
        }
        // Unlike cueBall, this places the cue ball for free-ball changes without changing its
        // Rigidbody or collider. A Common change leaves it where it is. Every case ends in
        // ChooseBall.
        if (GameFactory.GetInstance().gamePlayModel.sendChange)
        {
            GameFactory.GetInstance().gamePlayModel.sendChange = false;
            switch (GameFactory.GetInstance().change)
            {
                case Change.Common:
                    break;
                case Change.FreeBall:
                    GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-1.2f, Config.ballHigh, 0);
                    break;
                case Change.LineFreeBall:
                    GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-1.2f, Config.ballHigh, 0);
                    break;
            }
            GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
        }
        if (GameFactory.GetInstance().gamePlayModel.moveCueBall)
        {
            GameFactory.GetInstance().gamePlayModel.moveCueBall = false;
            // Applies the cue-ball position stored in moveCueBallVec3.
            GameFactory.GetInstance().ballDic[0].transform.position = GameFactory.GetInstance().moveCueBallVec3;
            string cueX = GameFactory.GetInstance().cueObj.transform.rotation.x + "";
            string cueY = GameFactory.GetInstance().cueObj.transform.rotation.y + "";
            string cueZ = GameFactory.GetInstance().cueObj.transform.rotation.z + "";
        }
        // After login() on reconnect, each ball with an entry in strikeModel.ballPos is put back
        // at that position. Every such key must already be in ballDic.
        if (GameFactory.GetInstance().gamePlayModel.reconnect)
        {
            GameFactory.GetInstance().gamePlayModel.reconnect = false;
            login();
            foreach (int i in GameFactory.GetInstance().strikeModel.ballPos.Keys)
            {
                GameFactory.GetInstance().ballDic[i].transform.position = GameFactory.GetInstance().strikeModel.ballPos[i];
            }
        }
        // Handles a player-change message at once, without waiting for balls to stop. It clears
        // collisionBall and, when changeObjectString is non-empty, re-syncs the balls with the
        // same add and remove rules as the change branch. It then sets the change type and stages
        // the cue ball.
        if (GameFactory.GetInstance().gamePlayModel.strike_player) {
            GameFactory.GetInstance().gamePlayModel.strike_player = false;
            GameFactory.GetInstance().gamePlayModel.collisionBall=null;
            if (!GameFactory.GetInstance().gamePlayModel.changeObjectString.Equals(string.Empty)) {
                List<int> removeKeys = new List<int>();
                JsonData jsonMessage = JsonMapper.ToObject(GameFactory.GetInstance().gamePlayModel.changeObjectString);
                for (int i = 0; i < 16; i++)
                {
                    if (!GameFactory.GetInstance().gamePlayModel.changeObjectString.Contains("\"" + i + "\""))
                    {
                        removeKeys.Add(i);
                    }
                    if (GameFactory.GetInstance().gamePlayModel.changeObjectString.Contains("\"" + i + "Pos\""))
                    {
                        if (!GameFactory.GetInstance().ballDic.ContainsKey(i))
                        {
                            GameFactory.GetInstance().ballDic.Add(i, GameFactory.GetInstance().ballDicRemove[i]);
                            GameFactory.GetInstance().ballDicRemove.Remove(i);
                            GameFactory.GetInstance().ballDic[i].transform.position = stringToVect3((string)jsonMessage[i + "Pos"]);
                            GameFactory.GetInstance().ballDic[i].GetComponent<Rigidbody>().isKinematic = true;
                            GameFactory.GetInstance().ballDic[i].GetComponent<SphereCollider>().isTrigger = true;
                        }
                        else
                        {
                            GameFactory.GetInstance().ballDic[i].transform.position = stringToVect3((string)jsonMessage[i + "Pos"]);
                        }
                    }
                }
                for (int i = 0; i < removeKeys.Count; i++)
                {
                    // As above, ids already off the table are skipped so ballDicRemove.Add never
                    // sees a duplicate key.
                    if (!GameFactory.GetInstance().ballDicRemove.ContainsKey(removeKeys[i]))
                    {
                        GameFactory.GetInstance().ballDicRemove.Add(removeKeys[i], GameFactory.GetInstance().ballDic[removeKeys[i]]);
                        if (GameFactory.GetInstance().ballDic.ContainsKey(removeKeys[i]))
                        {
                            GameFactory.GetInstance().ballDic.Remove(removeKeys[i]);
                        }
                        GameFactory.GetInstance().ballDicRemove[removeKeys[i]].transform.position = new Vector3(-1.2f, 0.6f, 0.65f);
                        GameFactory.GetInstance().ballDicRemove[removeKeys[i]].GetComponent<Rigidbody>().isKinematic = false;
                        GameFactory.GetInstance().ballDicRemove[removeKeys[i]].GetComponent<SphereCollider>().isTrigger = false;
                    }
                }
            }
            // The two toasts appear only when serveCueBall is false. Which one appears depends on
            // whether changeUserCode matches the local uid or the opponent's uid.
            if (!GameFactory.GetInstance().gamePlayModel.serveCueBall)
            {
                if (GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals(GameFactory.GetInstance().playerModel.uid)) {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.changeStrike_NotServeCueBall_ToOther);
                } else if (GameFactory.GetInstance().gamePlayModel.changeUserCode.Equals(GameFactory.GetInstance().playerModelAnother.uid)) {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.changeStrike_NotServeCueBall_ToPlayer);
                }
            }
            // serveCueBall picks FreeBall; otherwise the change is LineFreeBall. waitCueBall later
            // reads this value to stage the cue ball.
            if (GameFactory.GetInstance().gamePlayModel.serveCueBall)
            {
                GameFactory.GetInstance().change = Change.FreeBall;
            }
            else
            {
                GameFactory.GetInstance().change = Change.LineFreeBall;
            }
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().changeTitleProgress();
            GameFactory.GetInstance().cueObj.SetActive(false);
            // The cue is hidden just before cueBall. As a result, waitCueBall's cueObj.activeSelf
            // check always calls chooseCamera and reGameUI on this path.
            cueBall();
        }
        // The game-over screen is held back until both twentyThreeAnim and endStrike are true, or
        // until the game UI is already hidden. Until then the flag stays set and is re-checked
        // every frame.
        if (GameFactory.GetInstance().gamePlayModel.gameOverBool)
        {
            if ((GameFactory.GetInstance().gamePlayModel.twentyThreeAnim && GameFactory.GetInstance().gamePlayModel.endStrike) || !GameFactory.GetInstance().gameUI.activeSelf)
            {
                GameFactory.GetInstance().gamePlayModel.gameOverBool = false;
                GameFactory.GetInstance().gameoverUI.SetActive(true);
                GameFactory.GetInstance().gameUI.SetActive(false);
                // Any overlay still open (Break, GameGiveUp, PlayerInfo, Ranking) is closed so it
                // does not cover the game-over screen.
                if (GameFactory.GetInstance().otherUI.transform.Find("Break").gameObject.activeSelf)
                {
                    GameFactory.GetInstance().otherUI.transform.Find("Break").gameObject.SetActive(false);
                }
                if (GameFactory.GetInstance().otherUI.transform.Find("GameGiveUp").gameObject.activeSelf)
                {
                    GameFactory.GetInstance().otherUI.transform.Find("GameGiveUp").gameObject.SetActive(false);
                }
                if (GameFactory.GetInstance().otherUI.transform.Find("PlayerInfo").gameObject.activeSelf)
                {
                    // PlayerInfo is reset to its default state before it is hidden. Its three tab
                    // panels and their scroll views are hidden, all three tab labels get the same
                    // colour, and only the Battleinfo toggle is left on.
                    GameFactory.GetInstance().otherUI.transform.Find("PlayerInfo").Find("Battleinfo").gameObject.SetActive(false);
                    GameFactory.GetInstance().otherUI.transform.Find("PlayerInfo").Find("Battleinfo_Toggle").Find("Label").GetComponent<UILabel>().color = new Color32(255, 254, 167, 140);
                    GameFactory.GetInstance().otherUI.transform.Find("PlayerInfo").Find("History").gameObject.SetActive(false);
                    GameFactory.GetInstance().scrollView.transform.Find("History").gameObject.SetActive(false);
                    GameFactory.GetInstance().otherUI.transform.Find("PlayerInfo").Find("History_Toggle").Find("Label").GetComponent<UILabel>().color = new Color32(255, 254, 167, 140);
                    GameFactory.GetInstance().otherUI.transform.Find("PlayerInfo").Find("Follow").gameObject.SetActive(false);
                    GameFactory.GetInstance().scrollView.transform.Find("Follow").gameObject.SetActive(false);
                    GameFactory.GetInstance().otherUI.transform.Find("PlayerInfo").Find("Follow_Toggle").Find("Label").GetComponent<UILabel>().color = new Color32(255, 254, 167, 140);

                    GameFactory.GetInstance().otherUI.transform.Find("PlayerInfo").Find("Battleinfo_Toggle").GetComponent<UIToggle>().Set(true);
                    GameFactory.GetInstance().otherUI.transform.Find("PlayerInfo").Find("History_Toggle").GetComponent<UIToggle>().Set(false);
                    GameFactory.GetInstance().otherUI.transform.Find("PlayerInfo").Find("Follow_Toggle").GetComponent<UIToggle>().Set(false);
                    GameFactory.GetInstance().otherUI.transform.Find("PlayerInfo").gameObject.SetActive(false);
                }
                if (GameFactory.GetInstance().otherUI.transform.Find("Ranking").gameObject.activeSelf)
                {
                    GameFactory.GetInstance().otherUI.transform.Find("Ranking").gameObject.SetActive(false);
                    GameFactory.GetInstance().scrollView.transform.Find("Ranking").gameObject.SetActive(false);
                }
                // reStart runs after the overlays are closed and the game-over UI is shown.
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().reStart();
            }
        }
        if (GameFactory.GetInstance().gamePlayModel.spectatorGameOverBool)
        {
            GameFactory.GetInstance().gamePlayModel.spectatorGameOverBool = false;
            // Spectators get their own game-over panel. The spectator game UI is swapped for the
            // SpectatorGameOver child.
            GameFactory.GetInstance().spectatorUI.SetActive(true);
            GameFactory.GetInstance().spectatorUI.transform.Find("GameUI").gameObject.SetActive(false);
            GameFactory.GetInstance().spectatorUI.transform.Find("SpectatorGameOver").gameObject.SetActive(true);
        }
        if (GameFactory.GetInstance().gamePlayModel.joinMemoryRoom)
        {
            // queueExecutable is set on every frame while joinMemoryRoom is pending, not only on
            // the frame that clears it.
            GameFactory.GetInstance().queueExecutable = true;
            //房主第一次进入记忆球房间时弹出等待界面
            //房主自己是旁观者 或者自己重连 继续进入房间房间
            if(GameFactory.GetInstance().playerModel.ownerBool){
                // An owner already in the game UI waits for secondBool, then needs both
                // GameStatus.NetWorkStatus() and loginNetWork. If either check fails,
                // cannotConnect is called. This block does not clear the flag on that path, so the
                // attempt repeats on the next frame.
                if (GameFactory.GetInstance().gameUI.activeSelf)
                {
                    if (secondBool)
                    {
                        if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
                        {
                            GameFactory.GetInstance().gamePlayModel.joinMemoryRoom = false;
                            //为了安全 就直接调用 把ui显示出来
                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showWaitSmartCallBack();
                            // The user variable "operation" is set to "1" through SmartFox once
                            // the waiting UI is shown.
                            SmartFox.addUserVariable("operation", "1");
                        }
                        else
                        {
                            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
                        }
                    }
                }
                else
                {
                    // An owner not in the game UI is sent to the join-memory-room screen instead,
                    // and the flag is cleared immediately.
                    GameFactory.GetInstance().gamePlayModel.joinMemoryRoom = false;
                    GameFactory.GetInstance().joinMemoryRoomUI.SetActive(true);
                }
            }else{
                // A non-owner clears both join flags and becomes PlayerType.Free with gameMode
                // "0". A toast depends on whether the opponent's onLine_status is "1", and then
                // the game UI opens.
                GameFactory.GetInstance().gamePlayModel.joinMemoryRoom = false;
                GameFactory.GetInstance().gamePlayModel.joinMemoryRoomCallBack = false;
                GameFactory.GetInstance().playerType = PlayerType.Free;
                GameFactory.GetInstance().gamePlayModel.gameMode = "0";
                if(GameFactory.GetInstance().playerModelAnother.onLine_status.Equals("1")){
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.waitOwner_online);
                }else{
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showToast(StringConfig.waitOwner_offline);
                }
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().intoGameUI();
            }
        }
        // The last-history view waits until playerModel.download is also true, and the flag stays
        // set until then. lastHistoryString must have at least five '@'-separated parts: a JSON
        // object, the winner's user code, then three values that are copied into playerModel.
        if (GameFactory.GetInstance().gamePlayModel.canShowlastHistory && GameFactory.GetInstance().playerModel.download)
        {
            GameFactory.GetInstance().gamePlayModel.canShowlastHistory = false;
            string history = GameFactory.GetInstance().gamePlayModel.lastHistoryString;
            string[] historys = history.Split('@');
            JsonData jd = JsonMapper.ToObject(historys[0]);
            // Only type values 1, 3 and 4 map to a MatchType. Any other value leaves
            // gamePlayModel.matchType unchanged.
            switch ((int)jd["type"])
            {
                case 1:
                    GameFactory.GetInstance().gamePlayModel.matchType = MatchType.integral_room;
                    break;
                case 3:
                    GameFactory.GetInstance().gamePlayModel.matchType = MatchType.hb_room;
                    break;
                case 4:
                    GameFactory.GetInstance().gamePlayModel.matchType = MatchType.friend_pk;
                    break;
            }
            // mateType values 1, 3 and 5 become the gameMode strings "1", "3" and "5". Other
            // values leave gameMode unchanged.
            switch ((int)jd["mateType"])
            {
                case 1:
                    GameFactory.GetInstance().gamePlayModel.gameMode = "1";
                    break;
                case 3:
                    GameFactory.GetInstance().gamePlayModel.gameMode = "3";
                    break;
                case 5:
                    GameFactory.GetInstance().gamePlayModel.gameMode = "5";
                    break;
            }
            // winnerUsercode comes from the second '@' field, not from the JSON. The comparison
            // further down checks it against the local uid.
            GameFactory.GetInstance().gamePlayModel.winnerUsercode = historys[1];
            string winnerUname = (string)jd["winner_uname"];
            string loserUname = (string)jd["loser_uname"];
            int winnerSex = (int)jd["winner_sex"];
            int loserSex = (int)jd["loser_sex"];
            string winnerIcon = string.Empty;
            // Icon URLs are optional. A missing key leaves the icon as string.Empty.
            if (jd.Keys.Contains("winner_icon_url"))
            {
                winnerIcon = (string)jd["winner_icon_url"];
            }
            string loserIcon = string.Empty;
            if (jd.Keys.Contains("loser_icon_url"))
            {
                loserIcon = (string)jd["loser_icon_url"];
            }
            //底价冠军访问自己记录时的处理
            if (jd.Keys.Contains("champion_user"))
            {
                // Copied only when the key exists. Otherwise the previous playerModel value is
                // kept.
                GameFactory.GetInstance().playerModel.champion_user = (string)jd["champion_user"];
            }
            if (jd.Keys.Contains("champion_value"))
            {
                GameFactory.GetInstance().playerModel.champion_jc_value = ((int)jd["champion_value"]) + "";
            }
            if (jd.Keys.Contains("whether_online_status"))
            {
                GameFactory.GetInstance().playerModel.whether_online_status = (string)jd["whether_online_status"];
            }
            // The award value is parsed with the invariant culture, so "12.50" becomes 12.5 even
            // on devices whose locale uses a comma as the decimal separator.
            if (jd.Keys.Contains("winner_award_value"))
            {
                //使用随机台里的FLOAT解析 因为这里是是服务器保留了2位小数了的
                GameFactory.GetInstance().gamePlayModel.random_hb = float.Parse((string)jd["winner_award_value"], CultureInfo.InvariantCulture);
            }
            GameFactory.GetInstance().playerModel.zhaqing_GameOver = historys[2];
            GameFactory.GetInstance().playerModel.jieqing_GameOver = historys[3];
            GameFactory.GetInstance().playerModel.three_win_streak_GameOver = historys[4];
            int result = 0;
            // The opponent's card is filled from the other side of the record. A local loser sees
            // the winner's name, sex and icon and reads loser_result; a local winner sees the
            // loser's and reads winner_result. A missing result key leaves result at 0.
            if (!GameFactory.GetInstance().playerModel.uid.Equals(GameFactory.GetInstance().gamePlayModel.winnerUsercode))
            {
                GameFactory.GetInstance().playerModelAnother.playerName = winnerUname;
                GameFactory.GetInstance().playerModelAnother.playerSex = winnerSex;
                GameFactory.GetInstance().playerModelAnother.playerPhoto = winnerIcon;
                if (jd.Keys.Contains("loser_result"))
                {
                    result = (int)jd["loser_result"];
                }
            }
            else
            {
                GameFactory.GetInstance().playerModelAnother.playerName = loserUname;
                GameFactory.GetInstance().playerModelAnother.playerSex = loserSex;
                GameFactory.GetInstance().playerModelAnother.playerPhoto = loserIcon;
                if (jd.Keys.Contains("winner_result"))
                {
                    result = (int)jd["winner_result"];
                }
            }
            // The game-over screen is shown in last-history mode only when result is 0. Any other
            // result leaves the current screens as they are.
            if (result == 0)
            {
                GameFactory.GetInstance().gamePlayModel.lastHistory = true;
                GameFactory.GetInstance().gameoverUI.SetActive(true);
                if (GameFactory.GetInstance().homePageUI.activeSelf)
                {
                    GameFactory.GetInstance().homePageUI.SetActive(false);
                    GameFactory.GetInstance().scrollView.transform.Find("Room").gameObject.SetActive(false);
                }
                if (GameFactory.GetInstance().gameUI.activeSelf)
                {
                    GameFactory.GetInstance().gameUI.SetActive(false);
                }
            }
        }
        if (GameFactory.GetInstance().gamePlayModel.reLoading)
        {
            //每次退出游戏重新加载场景 因为退出后游戏为了再次加载需要初始化 运维的时候发现有异常错误 再进入游戏时 出现两次声音
            GameFactory.GetInstance().gamePlayModel.reLoading = false;
            // The flag is cleared before scene 0 is loaded, so the reload is requested only once.
            UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        }
        // This block also waits for secondBool. A failed network or login check calls
        // cannotConnect and leaves the flag set, so it is retried on the next frame.
        if (GameFactory.GetInstance().gamePlayModel.joinPlayerCreateMemoryRoom && secondBool)
        {
            if (GameStatus.NetWorkStatus() && GameFactory.GetInstance().gamePlayModel.loginNetWork)
            {
                GameFactory.GetInstance().gamePlayModel.joinPlayerCreateMemoryRoom = false;
                // joinMemoryRoomCallBack is raised here and lowered in the non-owner
                // joinMemoryRoom path above.
                GameFactory.GetInstance().gamePlayModel.joinMemoryRoomCallBack = true;
                if (GameFactory.GetInstance().joinMemoryRoomUI.activeSelf)
                {
                    GameFactory.GetInstance().joinMemoryRoomUI.SetActive(false);
                }
                // Only a non-owner creates the memory room. join_expend_type "1" and "2" both use
                // the integral room name and pass their own code as the third argument. "3" uses
                // room type "2" with a name built from gameTypeModelDic["1"]'s award minimum and
                // maximum. Any other value creates nothing, but the flag is still cleared.
                if (!GameFactory.GetInstance().playerModel.ownerBool)
                {
                    switch (GameFactory.GetInstance().gamePlayModel.join_expend_type){
                        case "1":
                            GameFactory.GetInstance().roomModel.roomName = StringConfig.integral_room_name;
                            SmartFox.smartCreateMemoryRoom("1", GameFactory.GetInstance().roomModel.roomName, "1");
                            break;
                        case "2":
                            GameFactory.GetInstance().roomModel.roomName = StringConfig.integral_room_name;
                            SmartFox.smartCreateMemoryRoom("1", GameFactory.GetInstance().roomModel.roomName, "2");
                            break;
                        case "3":
                            GameFactory.GetInstance().roomModel.roomName = "实力对决，抢" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_hb_award_min
                                   + "-" + GameFactory.GetInstance().gameTypeModelDic["1"].competition_hb_award_max + "元随机奖金!";
                            SmartFox.smartCreateMemoryRoom("2", GameFactory.GetInstance().roomModel.roomName, "3");
                            break;
                    }
                }
            }
            else
            {
                GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cannotConnect();
            }
        }
    }
    public void login()
    {
        
    }
    /// <summary>
    /// Restores a recorded strike from strikeModel: cue position, cue rotation from Euler angles,
    /// the "Cue" child's world position, and force. Balls listed in ballPos and ballRotate are
    /// posed, and balls not listed are left alone. The coroutine chain then waits 0.5 s with the
    /// cue visible, plus 0.15 s, before the hit.
    /// </summary>
    public void showStrikeBall()
    {
        GameFactory.GetInstance().cueObj.transform.position = GameFactory.GetInstance().strikeModel.cuePos;
        // strikeModel.cueRotate holds Euler angles, converted with Quaternion.Euler. Each ball
        // rotation below is converted the same way.
        GameFactory.GetInstance().cueObj.transform.rotation = Quaternion.Euler(GameFactory.GetInstance().strikeModel.cueRotate);
        GameFactory.GetInstance().cueObj.transform.Find("Cue").position = GameFactory.GetInstance().strikeModel.cueStrikePos;
        GameFactory.GetInstance().cueForce = GameFactory.GetInstance().strikeModel.cueForce;
        foreach (int i in GameFactory.GetInstance().strikeModel.ballPos.Keys)
        {
            GameFactory.GetInstance().ballDic[i].transform.position = GameFactory.GetInstance().strikeModel.ballPos[i];
        }
        foreach (int i in GameFactory.GetInstance().strikeModel.ballRotate.Keys)
        {
            GameFactory.GetInstance().ballDic[i].transform.rotation = Quaternion.Euler(GameFactory.GetInstance().strikeModel.ballRotate[i]);
        }
        // Starting a coroutine requires this component to be active. The hit itself happens in
        // strikeAfterWait.
        StartCoroutine(cueMoveWait());
    }
    IEnumerator cueMoveWait()
    {
        GameFactory.GetInstance().cueObj.SetActive(true);
        // Keeps the restored cue on screen for half a second before the hit is started.
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(strikeAfterWait());
    }
    /// <summary>
    /// Performs the hit. canUseChange is set whether or not a hit follows. A hit happens when
    /// gameStrikeFrame is at least gameFrame, or for any spectator regardless of frames. If neither
    /// holds, only canUseChange changes.
    /// </summary>
    IEnumerator strikeAfterWait()
    {
        yield return new WaitForSeconds(0.15f);
        GameFactory.GetInstance().gamePlayModel.canUseChange = true;
        if (GameFactory.GetInstance().gamePlayModel.gameStrikeFrame >= GameFactory.GetInstance().gamePlayModel.gameFrame)
        {
            GameFactory.GetInstance().ballDic[0].transform.Find("Sound").GetComponent<GameSound>().StartBgm(SoundType.Trigger_Cue);
            // Hiding the cue before reading its "Cue" child does no harm, because an inactive
            // object's transform still reports its position.
            GameFactory.GetInstance().cueObj.SetActive(false);
            string message=string.Empty;
            // The cue ball's velocity comes from Formula.decimalSub of the "Cue" child and the cue
            // ball on x and on z, with y fixed at 0, scaled by cueForce. For example, x and z
            // results of 0.1 and 0.2 with force 5 give (0.5, 0, 1.0).
            GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.lineDirection
                = new Vector3(Formula.decimalSub(GameFactory.GetInstance().cueObj.transform.Find("Cue").position.x, GameFactory.GetInstance().ballDic[0].transform.position.x), 0,
                            Formula.decimalSub(GameFactory.GetInstance().cueObj.transform.Find("Cue").position.z, GameFactory.GetInstance().ballDic[0].transform.position.z))
                            * GameFactory.GetInstance().strikeModel.cueForce;
            // When testLog is on, the cue pose, tip position, force and resulting direction are
            // written to TestBug.txt under Application.persistentDataPath.
            if (GameFactory.GetInstance().testLog) {
                message = "Cue：Pos: X=" + GameFactory.GetInstance().cueObj.transform.position.x + 
                    "  Y=" + GameFactory.GetInstance().cueObj.transform.position.y +
                    "  Z=" + GameFactory.GetInstance().cueObj.transform.position.z +
                    "   Rota:  X" + GameFactory.GetInstance().cueObj.transform.eulerAngles.x + 
                    "  Y=" + GameFactory.GetInstance().cueObj.transform.eulerAngles.y + 
                    "   Z=" + GameFactory.GetInstance().cueObj.transform.eulerAngles.z+
                    "Cue:X=" + GameFactory.GetInstance().cueObj.transform.Find("Cue").position.x + 
                    "y=" + GameFactory.GetInstance().cueObj.transform.Find("Cue").position.y+
                    "z=" + GameFactory.GetInstance().cueObj.transform.Find("Cue").position.z +"Force:"+
                    GameFactory.GetInstance().strikeModel.cueForce
                + "\nlineDirection Pos: X=" + 
                GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.lineDirection.x + 
                "Z=" + GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.lineDirection.z;
                InitGame.instance.CreateFile(Application.persistentDataPath, "TestBug.txt", message);
            }
           
            //开始接收角度进行转动
            if (GameFactory.GetInstance().gamePlayModel.jiasaiBool)
            {
                // With jiasaiBool set, a nonzero rotateBallPos on either axis starts angular speed
                // from the new direction. Otherwise Ball.power applies a plain cue hit. With
                // jiasaiBool off, neither runs and only lineDirection was set.
                if (GameFactory.GetInstance().rotateBallPos.x != 0 || GameFactory.GetInstance().rotateBallPos.y != 0)
                {
                    Formula.startAngularSpeed(GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.lineDirection);
                }
                else
                {
                    GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().power(Power.Cue, GameFactory.GetInstance().cueObj);
                }
            }
            //开始接收角度进行转动 END
            GameFactory.GetInstance().playMode = PlayMode.StrikeBall;
        }
        else if (GameFactory.GetInstance().playerType == PlayerType.Spectator)
        {
            // Spectators run the same hit sequence as the frame-checked branch above, so they see
            // the strike even when their frame counters lag.
            GameFactory.GetInstance().ballDic[0].transform.Find("Sound").GetComponent<GameSound>().StartBgm(SoundType.Trigger_Cue);
            GameFactory.GetInstance().cueObj.SetActive(false);
            string message = string.Empty;
            GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.lineDirection
                = new Vector3(Formula.decimalSub(GameFactory.GetInstance().cueObj.transform.Find("Cue").position.x, GameFactory.GetInstance().ballDic[0].transform.position.x), 0,
                            Formula.decimalSub(GameFactory.GetInstance().cueObj.transform.Find("Cue").position.z, GameFactory.GetInstance().ballDic[0].transform.position.z))
                            * GameFactory.GetInstance().strikeModel.cueForce;
            if (GameFactory.GetInstance().testLog) {
                message = "Cue：Pos: X=" + GameFactory.GetInstance().cueObj.transform.position.x + 
                    "  Y=" + GameFactory.GetInstance().cueObj.transform.position.y +
                    "  Z=" + GameFactory.GetInstance().cueObj.transform.position.z +
                    "   Rota:  X" + GameFactory.GetInstance().cueObj.transform.eulerAngles.x + 
                    "  Y=" + GameFactory.GetInstance().cueObj.transform.eulerAngles.y + 
                    "   Z=" + GameFactory.GetInstance().cueObj.transform.eulerAngles.z+
                    "Cue:X=" + GameFactory.GetInstance().cueObj.transform.Find("Cue").position.x + 
                    "y=" + GameFactory.GetInstance().cueObj.transform.Find("Cue").position.y+
                    "z=" + GameFactory.GetInstance().cueObj.transform.Find("Cue").position.z +"Force:"+
                    GameFactory.GetInstance().strikeModel.cueForce
                + "\nlineDirection Pos: X=" + 
                GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.lineDirection.x + 
                "Z=" + GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.lineDirection.z;
                InitGame.instance.CreateFile(Application.persistentDataPath, "TestBug.txt", message);
            }
            //开始接收角度进行转动
            if (GameFactory.GetInstance().gamePlayModel.jiasaiBool)
            {
                if (GameFactory.GetInstance().rotateBallPos.x != 0 || GameFactory.GetInstance().rotateBallPos.y != 0)
                {
                    Formula.startAngularSpeed(GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().ballModel.lineDirection);
                }
                else
                {
                    GameFactory.GetInstance().ballDic[0].GetComponent<Ball>().power(Power.Cue, GameFactory.GetInstance().cueObj);
                }
            }
            //开始接收角度进行转动 END
            GameFactory.GetInstance().playMode = PlayMode.StrikeBall;
        }
    }
    /// <summary>
    /// The cue-ball staging waits 0.3 s first. The strike_player branch and the local-player foul
    /// path of the change branch call this after setting GameFactory.change.
    /// </summary>
    public void cueBall()
    {
        StartCoroutine(waitCueBall());
    }
    IEnumerator waitCueBall()
    {
        // After the delay, a Common change shows the cue, but not for spectators. Either free-ball
        // type hides the cue and freezes the cue ball as a kinematic trigger at (-1.2,
        // Config.ballHigh, 0).
        yield return new WaitForSeconds(0.3f);
        switch (GameFactory.GetInstance().change)
        {
            case Change.Common:
                if (GameFactory.GetInstance().playerType != PlayerType.Spectator)
                {
                    GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().cueShow();
                }
                break;
            case Change.FreeBall:
                GameFactory.GetInstance().cueObj.SetActive(false);
                GameFactory.GetInstance().ballDic[0].transform.GetComponent<Rigidbody>().isKinematic = true;
                GameFactory.GetInstance().ballDic[0].transform.GetComponent<SphereCollider>().isTrigger = true;
                GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-1.2f, Config.ballHigh, 0);
                break;
            case Change.LineFreeBall:
                GameFactory.GetInstance().cueObj.SetActive(false);
                GameFactory.GetInstance().ballDic[0].transform.GetComponent<Rigidbody>().isKinematic = true;
                GameFactory.GetInstance().ballDic[0].transform.GetComponent<SphereCollider>().isTrigger = true;
                GameFactory.GetInstance().ballDic[0].transform.position = new Vector3(-1.2f, Config.ballHigh, 0);
                break;
        }
        // Every case ends in ChooseBall.
        GameFactory.GetInstance().playMode = PlayMode.ChooseBall;
        // If the cue is still hidden (both free-ball types, or Common when no cue was shown), the
        // camera is reset and OnClick.reGameUI rebuilds the game UI.
        if (!GameFactory.GetInstance().cueObj.activeSelf) {
            GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().chooseCamera();
            OnClick.instance.reGameUI();
        }
    }

    /// <summary>
    /// 获取向量
    /// </summary>
    /// <param name="vect3"></param>
    /// <returns></returns>
    public static Vector3 stringToVect3(string vect3)
    {
        string[] pos = vect3.Split('@');
        return new Vector3(float.Parse(pos[0], CultureInfo.InvariantCulture), float.Parse(pos[1], CultureInfo.InvariantCulture), float.Parse(pos[2], CultureInfo.InvariantCulture));
    }
}
