/*
 * Parses JSON messages from the game socket and dispatches each one by `msgType` to a static
 * handler. Each handler writes into the models held by the `GameFactory` singleton and then raises
 * a boolean flag such as `loginMsg`, `change`, `strike`, `chooseColor`, `gameover`, `moveCueBall`,
 * `reconnect` or `strike_player` for other code to act on. Several messages carry their payload as
 * a nested JSON string that is parsed a second time. Positions travel as "x@y@z" strings read by
 * `stringToVect3`. Balls 0 to 15 are moved between `ballDic` (on the table) and `ballDicRemove`
 * (off the table) as snapshots arrive.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Linq;
using LitJson;
using System.IO;
/// <summary>
/// Holds static handlers only. All state they read and write lives in `GameFactory.GetInstance()`.
/// </summary>
public class ReceiveSocket {
    public ReceiveSocket() { }
    
    /// <summary>
    /// `reconnectBool` reaches only `changeReceive` and `moveCueBall`. A message whose `msgType`
    /// matches no case is parsed and then dropped.
    /// </summary>
    public static void receiveMessage(string json, bool reconnectBool)
    {

        JsonData jd = JsonMapper.ToObject(json);
        string json_object = string.Empty;
        int msgType = (int)jd["msgType"];
        if (jd.Keys.Contains("frame"))
        {
            // The frame is stored before dispatch, so `strikeReceive` compares a strike's inner
            // frame against this message's own frame when one is present.
            GameFactory.GetInstance().gamePlayModel.gameFrame = (int)jd["frame"];
        }

        switch (msgType)
        {
            case (int)Protocolegram.LOGIN_ONE:
                ReceiveSocket.loginOneReceive(json);
                break;

            case (int)Protocolegram.LOGIN_MESSAGE:
                ReceiveSocket.loginReceive(json);
                break;

            case (int)Protocolegram.CHANGE:
                // `CHANGE`, `STRIKE`, `CHOOSECOLOR`, `HEART` and `MOVECUEBALL` wrap their payload
                // as a string under `json_object`. The other handlers receive the whole message
                // text.
                json_object = (string)jd["json_object"];
                ReceiveSocket.changeReceive(json_object, reconnectBool);
                break;

            case (int)Protocolegram.STRIKE:
                json_object = (string)jd["json_object"];
                ReceiveSocket.strikeReceive(json_object);
                break;

            case (int)Protocolegram.CHOOSECOLOR:
                json_object = (string)jd["json_object"];
                ReceiveSocket.chooseColorReceive(json_object);
                break;
            case (int)Protocolegram.RESTART:

                break;
            case (int)Protocolegram.DEFEAT:
                ReceiveSocket.gameOverReceive(json);
                break;
            // Heartbeats are ignored once `gameoverBool` is set, so the round timers stop being
            // refreshed after game over.
            case (int)Protocolegram.HEART:
                if (!GameFactory.GetInstance().gameoverBool)
                {
                    json_object = (string)jd["json_object"];
                    ReceiveSocket.heart(json_object);
                }
                break;
            case (int)Protocolegram.MOVECUEBALL:
                json_object = (string)jd["json_object"];
                ReceiveSocket.moveCueBall(json_object, reconnectBool);
                break;
            case (int)Protocolegram.RECONNECT:
                ReceiveSocket.reconnect(json);
                break;
            case (int)Protocolegram.ROUNDTIMEOUT:
                ReceiveSocket.timeChange(json);
                break;
        }
    }

    /// <summary>
    /// Reads the local player's profile from `date.login_user_json`. `gold` and `sex` must be JSON
    /// integers and the rank a string. The `loginOneMsg` flag is set only after every field is
    /// written.
    /// </summary>
    public static void loginOneReceive(string json)
    {
        JsonData jd = JsonMapper.ToObject(json);
        JsonData date = jd["date"];
        JsonData player = date["login_user_json"];

        GameFactory.GetInstance().playerModel.playerName = StringConfig.nicknameUI + (string)player["userName"];
        GameFactory.GetInstance().playerModel.playerPhoto =  (string)player["iconUrl"];
        GameFactory.GetInstance().playerModel.gold = (int)player["gold"];
        GameFactory.GetInstance().playerModel.playerRank = (string)player["my_fighting_capacity_rank"];
        GameFactory.GetInstance().playerModel.playerSex = (int)player["sex"];
        GameFactory.GetInstance().gamePlayModel.loginOneMsg = true;
    }

    /// <summary>
    /// Fills both seats from `date.1p` and `date.2p` by matching the local `playerCode`, which is
    /// never overwritten here. If neither seat matches, only the two gold values and `loginMsg`
    /// change, and `playerType` keeps its previous value.
    /// </summary>
    public static void loginReceive(string json)
    {
        JsonData jd = JsonMapper.ToObject(json);
        JsonData date = jd["date"];

       // These gold values arrive as strings and go through `int.Parse`. A non-numeric string
       // throws before any seat is filled.
       GameFactory.GetInstance().gamePlayModel.subGold = int.Parse((string)date["competition_system_gold_value"]);
       GameFactory.GetInstance().gamePlayModel. addGold = int.Parse((string)date["competition_system_award_gold_value"]);
        JsonData player_first = date["1p"];
        JsonData player_second = date["2p"];

        //判断是否这两个人 是否是玩家 1
        if (GameFactory.GetInstance().playerModel.playerCode == (int)player_first["userCode"])
        {
            
            // Matching the first seat makes the local player `Batter`. Matching the second seat
            // makes them `Match`, and the two blocks copy the same fields with the seats swapped.
            GameFactory.GetInstance().playerType = PlayerType.Batter;
            //是
            GameFactory.GetInstance().playerModel.playerName = StringConfig.nicknameUI+(string)player_first["userName"];
            GameFactory.GetInstance().playerModel.playerPhoto = (string)player_first["iconUrl"];
            GameFactory.GetInstance().playerModel.playerRank = (string)player_first["my_fighting_capacity_rank"];
            GameFactory.GetInstance().playerModel.gold = (int)player_first["gold"];
            GameFactory.GetInstance().playerModel.playerSex = (int)player_first["sex"];

            // The opponent's `playerCode` is written only by these seat blocks.
            GameFactory.GetInstance().playerModelAnother.playerCode = (int)player_second["userCode"];
            GameFactory.GetInstance().playerModelAnother.playerName = StringConfig.nicknameUI + (string)player_second["userName"];
            GameFactory.GetInstance().playerModelAnother.playerPhoto = (string)player_second["iconUrl"];
            GameFactory.GetInstance().playerModelAnother.playerRank = (string)player_second["my_fighting_capacity_rank"];
            GameFactory.GetInstance().playerModelAnother.gold = (int)player_second["gold"];
            GameFactory.GetInstance().playerModelAnother.playerSex = (int)player_second["sex"];

        }
        else if (GameFactory.GetInstance().playerModel.playerCode == (int)player_second["userCode"])
        {
            //是玩家 2
            //交换位置
            GameFactory.GetInstance().playerType = PlayerType.Match;
            GameFactory.GetInstance().playerModelAnother.playerCode = (int)player_first["userCode"];
            GameFactory.GetInstance().playerModelAnother.playerName = StringConfig.nicknameUI + (string)player_first["userName"];
            GameFactory.GetInstance().playerModelAnother.playerPhoto = (string)player_first["iconUrl"];
            GameFactory.GetInstance().playerModelAnother.playerRank = (string)player_first["my_fighting_capacity_rank"];
            GameFactory.GetInstance().playerModelAnother.gold = (int)player_first["gold"];
            GameFactory.GetInstance().playerModelAnother.playerSex = (int)player_first["sex"];

            GameFactory.GetInstance().playerModel.playerName = StringConfig.nicknameUI + (string)player_second["userName"];
            GameFactory.GetInstance().playerModel.playerPhoto = (string)player_second["iconUrl"];
            GameFactory.GetInstance().playerModel.playerRank = (string)player_second["my_fighting_capacity_rank"];
            GameFactory.GetInstance().playerModel.gold = (int)player_second["gold"];
            GameFactory.GetInstance().playerModel.playerSex = (int)player_second["sex"];
        }
        // Raised even when no seat matched.
        GameFactory.GetInstance().gamePlayModel.loginMsg = true;
    }

    /// <summary>
    /// Puts play into `ChooseBall` and resets both players' round timers to
    /// `gamePlayModel.roundTime`. On a reconnect the table is rebuilt directly from the snapshot.
    /// Otherwise the raw payload is stored and `change` is flagged for later handling.
    /// </summary>
    public static void changeReceive(string json_object, bool reconnectBool)
    {
        GameFactory.GetInstance().playMode = PlayMode.ChooseBall;

        GameFactory.GetInstance().playerModel.roundTime = GameFactory.GetInstance().gamePlayModel.roundTime;
        GameFactory.GetInstance().playerModelAnother.roundTime = GameFactory.GetInstance().gamePlayModel.roundTime;

        JsonData ValueD = JsonMapper.ToObject(json_object);
        if (ValueD.Keys.Contains("change"))
        {
            // The `change` key is optional here, but when present its value must name a member of
            // `Change`, or `Enum.Parse` throws.
            GameFactory.GetInstance().change = (Change)Enum.Parse(typeof(Change), (string)ValueD["change"]);
        }

        if (reconnectBool)//断线重练时换人的情况下
        {
            List<int> removeKeys = new List<int>();

            // A ball counts as present when its number appears quoted in the raw text, e.g.
            // "\"3\"", while its position comes from the key "3Pos". Trace for a ball with "3Pos"
            // but no "\"3\"": it is restored here if absent, then moved back to `ballDicRemove` by
            // the second loop and placed at its "3Pos" position.
            for (int i = 0; i < 16; i++)
            {
                if (!json_object.Contains("\"" + i + "\""))
                {
                    removeKeys.Add(i);
                }

                if (json_object.Contains("\"" + i + "Pos\""))
                {
                    // A ball returning from `ballDicRemove` is made kinematic and a trigger, so
                    // physics does not move it from the given position. A ball already on the
                    // table is only repositioned and keeps its physics settings.
                    if (!GameFactory.GetInstance().ballDic.ContainsKey(i))//检查此球是不是在存放已经消失的球路里
                    {
                        GameFactory.GetInstance().ballDic.Add(i, GameFactory.GetInstance().ballDicRemove[i]);
                        GameFactory.GetInstance().ballDicRemove.Remove(i);

                        GameFactory.GetInstance().ballDic[i].transform.position = stringToVect3((string)ValueD[i + "Pos"]);
                        GameFactory.GetInstance().ballDic[i].GetComponent<Rigidbody>().isKinematic = true;
                        GameFactory.GetInstance().ballDic[i].GetComponent<SphereCollider>().isTrigger = true;
                    }
                    else
                    {
                        GameFactory.GetInstance().ballDic[i].transform.position = stringToVect3((string)ValueD[i + "Pos"]);
                    }
                }
            }

            // Runs after the first pass over all 16 balls. The `ContainsKey` check skips balls
            // already off the table, so a repeated snapshot does not `Add` the same key twice,
            // which would throw.
            for (int q = 0; q < removeKeys.Count; q++)
            {
                if (!GameFactory.GetInstance().ballDicRemove.ContainsKey(removeKeys[q]))
                {
                    // The ball must still be in `ballDic` at this point; reading a number that is
                    // in neither dictionary throws `KeyNotFoundException`.
                    GameFactory.GetInstance().ballDicRemove.Add(removeKeys[q], GameFactory.GetInstance().ballDic[removeKeys[q]]);

                    GameFactory.GetInstance().ballDic.Remove(removeKeys[q]);

                    // A removed ball with a "<n>Pos" key is placed there, otherwise at (-1.2, 0.6,
                    // 0.65). Either way it gets normal physics back.
                    if (ValueD.Keys.Contains(removeKeys[q] + "Pos"))
                    {
                        GameFactory.GetInstance().ballDicRemove[removeKeys[q]].transform.position = stringToVect3((string)ValueD[removeKeys[q] + "Pos"]);

                        GameFactory.GetInstance().ballDicRemove[removeKeys[q]].GetComponent<Rigidbody>().isKinematic = false;
                        GameFactory.GetInstance().ballDicRemove[removeKeys[q]].GetComponent<SphereCollider>().isTrigger = false;
                    }
                    else
                    {

                        GameFactory.GetInstance().ballDicRemove[removeKeys[q]].transform.position = new Vector3(-1.2f, 0.6f, 0.65f);
                        GameFactory.GetInstance().ballDicRemove[removeKeys[q]].GetComponent<Rigidbody>().isKinematic = false;
                        GameFactory.GetInstance().ballDicRemove[removeKeys[q]].GetComponent<SphereCollider>().isTrigger = false;
                    }
                }
            }

            // The value under the player's `uid` lists balls like "Ball3,Ball7". This becomes
            // "3,7", then "[3,7]", then the list [3, 7], and `twentyThreeFraction` = 10. An empty
            // value leaves the previous list and total unchanged.
            if (ValueD.Keys.Contains(GameFactory.GetInstance().playerModel.uid))
            {
                string twentyThreeFirst = (string)ValueD[GameFactory.GetInstance().playerModel.uid];
                if (!twentyThreeFirst.Equals(string.Empty))
                {
                    twentyThreeFirst = twentyThreeFirst.Replace("Ball", string.Empty);
                    twentyThreeFirst = "[" + twentyThreeFirst + "]";
                    GameFactory.GetInstance().playerModel.twentyThreeList = JsonMapper.ToObject<List<int>>(twentyThreeFirst);

                    // Reset before summing, so the total is recomputed from the list rather than
                    // added onto the old one.
                    GameFactory.GetInstance().playerModel.twentyThreeFraction = 0;//舍得之前归零

                    for (int i = 0; i < GameFactory.GetInstance().playerModel.twentyThreeList.Count; i++)
                    {
                        GameFactory.GetInstance().playerModel.twentyThreeFraction += GameFactory.GetInstance().playerModel.twentyThreeList[i];
                    }
                }
            }

            // The same parsing and summing as above, applied to the opponent keyed by their `uid`.
            if (ValueD.Keys.Contains(GameFactory.GetInstance().playerModelAnother.uid))
            {
                string twentyThreeSecond = (string)ValueD[GameFactory.GetInstance().playerModelAnother.uid];
                if (!twentyThreeSecond.Equals(string.Empty))
                {
                    twentyThreeSecond = twentyThreeSecond.Replace("Ball", string.Empty);
                    twentyThreeSecond = "[" + twentyThreeSecond + "]";
                    GameFactory.GetInstance().playerModelAnother.twentyThreeList = JsonMapper.ToObject<List<int>>(twentyThreeSecond);

                    GameFactory.GetInstance().playerModelAnother.twentyThreeFraction = 0;//舍得之前归零

                    for (int i = 0; i < GameFactory.GetInstance().playerModelAnother.twentyThreeList.Count; i++)
                    {

                        GameFactory.GetInstance().playerModelAnother.twentyThreeFraction += GameFactory.GetInstance().playerModelAnother.twentyThreeList[i];
                    }
                }
            }
        }
        else
        {

            // In this path `serveCueBall` must be a string that `bool.Parse` accepts
            // ("True"/"False", any case), and `userCode` is required. Ball positions are left for
            // whatever code handles the `change` flag.
            GameFactory.GetInstance().gamePlayModel.serveCueBall = bool.Parse((string)ValueD["serveCueBall"]);
            GameFactory.GetInstance().gamePlayModel.changeObjectString = json_object;
            GameFactory.GetInstance().gamePlayModel.changeUserCode = (string)ValueD["userCode"];
            GameFactory.GetInstance().gamePlayModel.change = true;
        }
    }


    /// <summary>
    /// Drops stale strikes. Example: an outer frame of 12 with an inner frame of 10 returns early,
    /// while an inner frame of 12 proceeds. Otherwise it copies the cue pose, force, spin offset
    /// and `jiasaiBool`, clears the recorded ball lists and raises `strike` last.
    /// </summary>
    public static void strikeReceive(string json_object)
    {
        JsonData ValueD = JsonMapper.ToObject(json_object);
        GameFactory.GetInstance().gamePlayModel.gameStrikeFrame = (int)ValueD["frame"];
        if (GameFactory.GetInstance().gamePlayModel.gameStrikeFrame < GameFactory.GetInstance().gamePlayModel.gameFrame)
        {
            return;
        }
        // `isMoveClub` is set before any field is parsed.
        GameFactory.GetInstance().isMoveClub = true;
        GameFactory.GetInstance().strikeModel.cuePos = stringToVect3((string)ValueD["cuePos"]);
        GameFactory.GetInstance().strikeModel.cueRotate = stringToVect3((string)ValueD["cueRotate"]);
        GameFactory.GetInstance().strikeModel.cueStrikePos= stringToVect3((string)ValueD["cueStrikePos"]);
        // Floats are sent as strings and parsed with `InvariantCulture`, so "0.5" reads the same
        // on any device locale.
        GameFactory.GetInstance().strikeModel.cueForce = float.Parse((string)ValueD["cueForce"], CultureInfo.InvariantCulture);

        // Unlike `serveCueBall`, this value must be a real JSON boolean for the cast to succeed.
        GameFactory.GetInstance().gamePlayModel.jiasaiBool = (bool)ValueD["jiasaiBool"];

        GameFactory.GetInstance().rotateBallPos.x = float.Parse((string)ValueD["rotateBallPosX"], CultureInfo.InvariantCulture);
        GameFactory.GetInstance().rotateBallPos.y = float.Parse((string)ValueD["rotateBallPosY"], CultureInfo.InvariantCulture);

        GameFactory.GetInstance().strikeModel.ballPos.Clear();
        GameFactory.GetInstance().strikeModel.ballRotate.Clear();
        GameFactory.GetInstance().gamePlayModel.strike = true;

    }

    /// <summary>
    /// Assigns ball groups after a colour choice. The chooser gets the chosen group and the other
    /// side gets the opposite. Nothing happens for `twentyThree` matches or for a choice of `None`,
    /// and in those cases the `chooseColor` flag is not raised.
    /// </summary>
    public static void chooseColorReceive(string json_object)
    {
        if (GameFactory.GetInstance().gamePlayModel.matchType!=MatchType.twentyThree)
        {
            JsonData ValueD = JsonMapper.ToObject(json_object);
            string uidString = (string)ValueD["uid"];

            PoolEightBallSort chooseColor = (PoolEightBallSort)Enum.Parse(typeof(PoolEightBallSort), (string)ValueD["chooseColor"]);
            if (chooseColor != PoolEightBallSort.None)
            {
                // If the `uid` is not the local player's, the choice is treated as the opponent's.
                // Any value other than `SolidBall` or `StripeBall` sets only the chooser's side.
                if (uidString.Equals(GameFactory.GetInstance().playerModel.uid))
                {
                    GameFactory.GetInstance().playerModel.sort = chooseColor;
                    if (chooseColor == PoolEightBallSort.SolidBall)
                    {
                        GameFactory.GetInstance().playerModelAnother.sort = PoolEightBallSort.StripeBall;
                    }
                    else if (chooseColor == PoolEightBallSort.StripeBall)
                    {
                        GameFactory.GetInstance().playerModelAnother.sort = PoolEightBallSort.SolidBall;
                    }
                }
                else
                {
                    GameFactory.GetInstance().playerModelAnother.sort = chooseColor;
                    if (chooseColor == PoolEightBallSort.SolidBall)
                    {
                        GameFactory.GetInstance().playerModel.sort = PoolEightBallSort.StripeBall;
                    }
                    else if (chooseColor == PoolEightBallSort.StripeBall)
                    {
                        GameFactory.GetInstance().playerModel.sort = PoolEightBallSort.SolidBall;
                    }
                }
                // The spectator pair is updated the same way but keyed on
                // `spectatorPlayerModel.uid`. When that `uid` does not match, the choice goes to
                // `spectatorPlayerModelAnother`.
                if (uidString.Equals(GameFactory.GetInstance().spectatorPlayerModel.uid))
                {
                    GameFactory.GetInstance().spectatorPlayerModel.sort = chooseColor;
                    if (chooseColor == PoolEightBallSort.SolidBall)
                    {
                        GameFactory.GetInstance().spectatorPlayerModelAnother.sort = PoolEightBallSort.StripeBall;
                    }
                    else if (chooseColor == PoolEightBallSort.StripeBall)
                    {
                        GameFactory.GetInstance().spectatorPlayerModelAnother.sort = PoolEightBallSort.SolidBall;
                    }
                }
                else
                {
                    GameFactory.GetInstance().spectatorPlayerModelAnother.sort = chooseColor;
                    if (chooseColor == PoolEightBallSort.SolidBall)
                    {
                        GameFactory.GetInstance().spectatorPlayerModel.sort = PoolEightBallSort.StripeBall;
                    }
                    else if (chooseColor == PoolEightBallSort.StripeBall)
                    {
                        GameFactory.GetInstance().spectatorPlayerModel.sort = PoolEightBallSort.SolidBall;
                    }
                }
                GameFactory.GetInstance().gamePlayModel.chooseColor = true;
            }
        }
      
    }

    /// <summary>
    /// The winner's code is read from `date.userCode` and kept as a string.
    /// </summary>
    public static void gameOverReceive(string json)
    {
        JsonData ValueD = JsonMapper.ToObject(json);
        GameFactory.GetInstance().gamePlayModel.winnerUsercode = (string)ValueD["date"]["userCode"];
        GameFactory.GetInstance().gamePlayModel.gameover = true;

    }

    /// <summary>
    /// `countDown` is read before `success` is checked, so it must be an integer even on failure.
    /// Only a `success` value of exactly "success" updates both timers.
    /// </summary>
    public static void heart(string json_object)
    {
        JsonData ValueD = JsonMapper.ToObject(json_object);
        string success = (string)ValueD["success"];
        int countDown= (int)ValueD["countDown"];
        if (success.Equals("success"))
        {
            GameFactory.GetInstance().playerModel.roundTime = countDown;
            GameFactory.GetInstance().playerModelAnother.roundTime = countDown;
        }
    }

    /// <summary>
    /// Ignored during reconnect. On that path the cue ball position comes from the snapshot that
    /// `reconnect` stores in `strikeModel.ballPos`.
    /// </summary>
    public static void moveCueBall(string json_object, bool reconnectBool)
    {
        JsonData ValueD = JsonMapper.ToObject(json_object);
        if (!reconnectBool)//限判断如果不是断线重连的情况
        {
            GameFactory.GetInstance().moveCueBallVec3 = stringToVect3((string)ValueD["moveCueBall"]);
            GameFactory.GetInstance().gamePlayModel.moveCueBall = true;

        }
    }

    /// <summary>
    /// Restores a match after reconnecting. The snapshot is nested two strings deep:
    /// `date.synchronous_data`, then `data.json_object`, then the "&lt;n&gt;Pos" keys. An empty
    /// `synchronous_data` skips the table restore and only gold, seats and turn are set.
    /// </summary>
    public static void reconnect(string json)
    {
        JsonData jd = JsonMapper.ToObject(json);

        //重新设置信息
        JsonData date = jd["date"];
        string synchronous_data = (string)date["synchronous_data"];

        if (synchronous_data.Length > 0)
        {
            JsonData snapshot = JsonMapper.ToObject(synchronous_data);
            JsonData snapshotData = snapshot["data"];
            string strikeJsonObject = (string)snapshotData["json_object"];
            // Cleared first, so afterwards it holds at most the cue ball entry added below.
            GameFactory.GetInstance().strikeModel.ballPos.Clear();

            List<int> removeKeys = new List<int>();

            JsonData ValueD = JsonMapper.ToObject(strikeJsonObject);

            // Here presence and position use the same "<n>Pos" key, so each of the 16 balls is
            // either placed from the snapshot or parked.
            for (int i = 0; i < 16; i++)
            {
                // Presence is tested against the synchronised snapshot, whose "<n>Pos" keys give the
                // positions read below.
                if (!strikeJsonObject.Contains("\"" + i + "Pos\""))
                {
                    removeKeys.Add(i);
                }

                if (strikeJsonObject.Contains("\"" + i + "Pos\""))
                {
                    if (!GameFactory.GetInstance().ballDic.ContainsKey(i))//检查此球是不是在存放已经消失的球路里
                    {
                       GameFactory.GetInstance().ballDic.Add(i, GameFactory.GetInstance().ballDicRemove[i]);

                        GameFactory.GetInstance().ballDicRemove.Remove(i);

                        GameFactory.GetInstance().ballDic[i].transform.position = stringToVect3((string)ValueD[ i + "Pos"]);

                        GameFactory.GetInstance().ballDic[i].GetComponent<Rigidbody>().isKinematic = true;
                        GameFactory.GetInstance().ballDic[i].GetComponent<SphereCollider>().isTrigger = true;
                    }
                    else
                    {
                        GameFactory.GetInstance().ballDic[i].transform.position = stringToVect3((string)ValueD[i + "Pos"]);                     
                    }
                }
            }

            // Every removed ball is parked at the fixed point, with no position lookup. Balls
            // already in `ballDicRemove` are skipped, so no key is added twice.
            for (int q = 0; q < removeKeys.Count; q++)
            {
                if (!GameFactory.GetInstance().ballDicRemove.ContainsKey(removeKeys[q]))
                {
                    GameFactory.GetInstance().ballDicRemove.Add(removeKeys[q], GameFactory.GetInstance().ballDic[removeKeys[q]]);

                    if (GameFactory.GetInstance().ballDic.ContainsKey(removeKeys[q]))
                    {
                        GameFactory.GetInstance().ballDic.Remove(removeKeys[q]);
                    }

                    GameFactory.GetInstance().ballDicRemove[removeKeys[q]].transform.position = new Vector3(-1.2f, 0.6f, 0.65f);

                    GameFactory.GetInstance().ballDicRemove[removeKeys[q]].GetComponent<Rigidbody>().isKinematic = false;
                    GameFactory.GetInstance().ballDicRemove[removeKeys[q]].GetComponent<SphereCollider>().isTrigger = false;
                }
            }

            // The check is a plain text search of the snapshot. The cue ball position is stored
            // under key 0, which is safe to add because the collection was cleared above.
            if (strikeJsonObject.Contains("moveCueBall"))
            {
                GameFactory.GetInstance().strikeModel.ballPos.Add(0, stringToVect3((string)ValueD["moveCueBall"]));
            }
        }

        // Read whether or not a snapshot was present, and both values must be numeric strings.
        GameFactory.GetInstance().gamePlayModel.subGold = int.Parse((string)date["competition_system_gold_value"]);
        GameFactory.GetInstance().gamePlayModel.addGold = int.Parse((string)date["competition_system_award_gold_value"]);

        // The same seat matching as `loginReceive`. The `playerType` it sets is replaced by the
        // turn check that follows.
        JsonData player_first = date["1p"];
        JsonData player_second = date["2p"];

        //判断是否这两个人 是否是玩家 1
        if (GameFactory.GetInstance().playerModel.playerCode == (int)player_first["userCode"])
        {

            GameFactory.GetInstance().playerType = PlayerType.Batter;
            //是
            GameFactory.GetInstance().playerModel.playerName = StringConfig.nicknameUI + (string)player_first["userName"];
            GameFactory.GetInstance().playerModel.playerPhoto = (string)player_first["iconUrl"];
            GameFactory.GetInstance().playerModel.playerRank = (string)player_first["my_fighting_capacity_rank"];
            GameFactory.GetInstance().playerModel.gold = (int)player_first["gold"];
            GameFactory.GetInstance().playerModel.playerSex = (int)player_first["sex"];

            GameFactory.GetInstance().playerModelAnother.playerCode = (int)player_second["userCode"];
            GameFactory.GetInstance().playerModelAnother.playerName = StringConfig.nicknameUI + (string)player_second["userName"];
            GameFactory.GetInstance().playerModelAnother.playerPhoto = (string)player_second["iconUrl"];
            GameFactory.GetInstance().playerModelAnother.playerRank = (string)player_second["my_fighting_capacity_rank"];
            GameFactory.GetInstance().playerModelAnother.gold = (int)player_second["gold"];
            GameFactory.GetInstance().playerModelAnother.playerSex = (int)player_second["sex"];

        }
        else if (GameFactory.GetInstance().playerModel.playerCode == (int)player_second["userCode"])
        {
            //是玩家 2
            //交换位置
            GameFactory.GetInstance().playerType = PlayerType.Match;
            GameFactory.GetInstance().playerModelAnother.playerCode = (int)player_first["userCode"];
            GameFactory.GetInstance().playerModelAnother.playerName = StringConfig.nicknameUI + (string)player_first["userName"];
            GameFactory.GetInstance().playerModelAnother.playerPhoto = (string)player_first["iconUrl"];
            GameFactory.GetInstance().playerModelAnother.playerRank = (string)player_first["my_fighting_capacity_rank"];
            GameFactory.GetInstance().playerModelAnother.gold = (int)player_first["gold"];
            GameFactory.GetInstance().playerModelAnother.playerSex = (int)player_first["sex"];

            GameFactory.GetInstance().playerModel.playerName = StringConfig.nicknameUI + (string)player_second["userName"];
            GameFactory.GetInstance().playerModel.playerPhoto = (string)player_second["iconUrl"];
            GameFactory.GetInstance().playerModel.playerRank = (string)player_second["my_fighting_capacity_rank"];
            GameFactory.GetInstance().playerModel.gold = (int)player_second["gold"];
            GameFactory.GetInstance().playerModel.playerSex = (int)player_second["sex"];
        }
        
        // Turn ownership is set from the "strike" code, after the 1p/2p block's seat assignment.
        if (GameFactory.GetInstance().playerModel.playerCode == int.Parse((string)date["strike"])){
            // `strike` arrives as a string. Example: a `playerCode` of 1001 with `strike` "1001"
            // gives `Batter`, and any other code gives `Match`.
            GameFactory.GetInstance().playerType = PlayerType.Batter;
        }else{
            GameFactory.GetInstance().playerType = PlayerType.Match;
        }
       
        // Raised only after seats, gold and table state are all written.
        GameFactory.GetInstance().gamePlayModel.reconnect = true;
    }

    /// <summary>
    /// Handles a round timeout by recording whose turn it is from `date.userCode` and raising
    /// `strike_player`.
    /// </summary>
    public static void timeChange(string json)
    {

        JsonData jd = JsonMapper.ToObject(json);
        JsonData valueD = jd["date"];
        GameFactory.GetInstance().gamePlayModel.changeUserCode = (string)valueD["userCode"];
        GameFactory.GetInstance().gamePlayModel.strike_player = true;

    }

    /// <summary>
    /// 将字符串转为Vector3
    /// </summary>
    /// <param name="vect3"></param>
    /// <returns></returns>
    public static Vector3 stringToVect3(string vect3)
    {
        string[] ballPos = vect3.Split('@');

        return new Vector3(float.Parse(ballPos[0], CultureInfo.InvariantCulture), float.Parse(ballPos[1], CultureInfo.InvariantCulture), float.Parse(ballPos[2], CultureInfo.InvariantCulture));
    }
}
