/*
 * Handles socket messages for a spectator session, mirroring the player dispatcher but writing the
 * spectator player models. It reads no frame number, so strikes are never filtered as stale. A
 * `CHANGE` always repositions the balls directly and then refreshes the title through `InitGame`.
 * `RESTART`, `DEFEAT` and `ROUNDTIMEOUT` are matched with no action, and login, heartbeat and
 * reconnect types are not handled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using System.Linq;
using LitJson;

public class ReceiveSpectatorSocket  {
    public ReceiveSpectatorSocket() { }

    public  static void receiveSpectatorMessage(string json)
    {

        JsonData jd = JsonMapper.ToObject(json);
        string json_object = string.Empty;
        int msgType = (int)jd["msgType"];

        switch (msgType)
        {
            case (int)Protocolegram.CHANGE:
                json_object = (string)jd["json_object"];
                changeReceive(json_object);
                break;
            case (int)Protocolegram.STRIKE:
                json_object = (string)jd["json_object"];
                ReceiveSpectatorSocket.strikeReceive(json_object);
                break;
            case (int)Protocolegram.CHOOSECOLOR:
                json_object = (string)jd["json_object"];
                chooseColorReceive(json_object);
                break;
            case (int)Protocolegram.RESTART:

                break;
            case (int)Protocolegram.DEFEAT:

                break;
            case (int)Protocolegram.MOVECUEBALL:
                json_object = (string)jd["json_object"];
                moveCueBall(json_object);
                break;
            case (int)Protocolegram.ROUNDTIMEOUT:

                break;
        }
    }

    /// <summary>
    /// Refreshes both spectator round timers and applies the snapshot straight to the table. Unlike
    /// the player path, `change` and `serveCueBall` are required here, `playMode` is not changed,
    /// and no `change` flag is raised.
    /// </summary>
    public static void changeReceive(string json_object)
    {
        GameFactory.GetInstance().spectatorPlayerModel.roundTime = GameFactory.GetInstance().gamePlayModel.roundTime;
        GameFactory.GetInstance().spectatorPlayerModelAnother.roundTime = GameFactory.GetInstance().gamePlayModel.roundTime;

        JsonData ValueD = JsonMapper.ToObject(json_object);
        GameFactory.GetInstance().change = (Change)Enum.Parse(typeof(Change), (string)ValueD["change"]);

        GameFactory.GetInstance().gamePlayModel.serveCueBall = bool.Parse((string)ValueD["serveCueBall"]);
        List<int> removeKeys = new List<int>();

        // Uses the same presence rule as the player reconnect path: the quoted number marks
        // presence and "<n>Pos" gives the position. A ball that is in neither dictionary throws
        // when looked up.
        for (int i = 0; i < 16; i++)
        {
            if (!json_object.Contains("\"" + i + "\""))
            {
                removeKeys.Add(i);
            }

            if (json_object.Contains("\"" + i + "Pos\""))
            {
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

        // The `ContainsKey` check keeps a ball already off the table from being added to
        // `ballDicRemove` a second time.
        for (int q = 0; q < removeKeys.Count; q++)
        {
            if (!GameFactory.GetInstance().ballDicRemove.ContainsKey(removeKeys[q]))
            {
                GameFactory.GetInstance().ballDicRemove.Add(removeKeys[q], GameFactory.GetInstance().ballDic[removeKeys[q]]);

                GameFactory.GetInstance().ballDic.Remove(removeKeys[q]);

                // As on the player path, a removed ball without its "<n>Pos" is parked at the fixed point.
                GameFactory.GetInstance().ballDicRemove[removeKeys[q]].transform.position = ValueD.Keys.Contains(removeKeys[q] + "Pos") ? stringToVect3((string)ValueD[removeKeys[q] + "Pos"]) : new Vector3(-1.2f, 0.6f, 0.65f);

                GameFactory.GetInstance().ballDicRemove[removeKeys[q]].GetComponent<Rigidbody>().isKinematic = false;
                GameFactory.GetInstance().ballDicRemove[removeKeys[q]].GetComponent<SphereCollider>().isTrigger = false;
            }
        }
        GameFactory.GetInstance().gamePlayModel.changeUserCode = (string)ValueD["userCode"];
        // Runs after `changeUserCode` is stored, so the title refresh sees the new value.
        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().changeTitleProgress();

    }


    /// <summary>
    /// Updates only the spectator pair, with no match-type check. As in the player handler, `None`
    /// changes nothing and raises no flag.
    /// </summary>
    public static void chooseColorReceive(string json_object)
    {
        JsonData ValueD = JsonMapper.ToObject(json_object);
        string uidString=  (string)ValueD["uid"];
        
        PoolEightBallSort chooseColor = (PoolEightBallSort)Enum.Parse(typeof(PoolEightBallSort), (string)ValueD["chooseColor"]);
        if (chooseColor != PoolEightBallSort.None)
        {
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

    /// <summary>
    /// Always applied, since spectators have no reconnect path.
    /// </summary>
    public static void moveCueBall(string json_object)
    {
        JsonData ValueD = JsonMapper.ToObject(json_object);
        GameFactory.GetInstance().moveCueBallVec3 = stringToVect3((string)ValueD["moveCueBall"]);
        GameFactory.GetInstance().gamePlayModel.moveCueBall = true;
    }

    /// <summary>
    /// Every field is optional, and a missing one keeps its previous value. The ball lists are
    /// still cleared and `strike` is still raised.
    /// </summary>
    public static void strikeReceive(string json_object)
    {
        JsonData ValueD = JsonMapper.ToObject(json_object);
        if (ValueD.Keys.Contains("cuePos"))
        {
            GameFactory.GetInstance().strikeModel.cuePos = stringToVect3((string)ValueD["cuePos"]);
        }

        if (ValueD.Keys.Contains("cueRotate"))
        {
            GameFactory.GetInstance().strikeModel.cueRotate = stringToVect3((string)ValueD["cueRotate"]);
        }

        if (ValueD.Keys.Contains("cueStrikePos"))
        {
            GameFactory.GetInstance().strikeModel.cueStrikePos = stringToVect3((string)ValueD["cueStrikePos"]);
        }
        if (ValueD.Keys.Contains("cueForce"))
        {
            GameFactory.GetInstance().strikeModel.cueForce = float.Parse((string)ValueD["cueForce"], CultureInfo.InvariantCulture);
        }

        if (ValueD.Keys.Contains("jiasaiBool"))
        {
            GameFactory.GetInstance().gamePlayModel.jiasaiBool = (bool)ValueD["jiasaiBool"];
        }
        
        if (ValueD.Keys.Contains("rotateBallPosX"))
        {
            GameFactory.GetInstance().rotateBallPos.x = float.Parse((string)ValueD["rotateBallPosX"], CultureInfo.InvariantCulture);
        }
        if (ValueD.Keys.Contains("rotateBallPosY"))
        {
            GameFactory.GetInstance().rotateBallPos.y = float.Parse((string)ValueD["rotateBallPosY"], CultureInfo.InvariantCulture);
        }

        GameFactory.GetInstance().strikeModel.ballPos.Clear();
        GameFactory.GetInstance().strikeModel.ballRotate.Clear();
        GameFactory.GetInstance().gamePlayModel.strike = true;
    }

    /// <summary>
    /// 将字符串转为Vector3
    /// </summary>
    /// <param name="vect3"></param>
    /// <returns></returns>
    public static Vector3 stringToVect3(string vect3)
    {
        // Same "x@y@z" format and parsing as `ReceiveSocket.stringToVect3`.
        string[] ballPos = vect3.Split('@');

        return new Vector3(float.Parse(ballPos[0], CultureInfo.InvariantCulture), float.Parse(ballPos[1], CultureInfo.InvariantCulture), float.Parse(ballPos[2], CultureInfo.InvariantCulture));
    }
}
