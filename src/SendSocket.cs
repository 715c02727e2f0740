/*
 * Builds the JSON text of each outgoing socket message for a two-player eight-ball pool game from
 * the shared state held by GameFactory.GetInstance(). Callers either pass a message code to
 * sendMessage, which picks one builder, or call a builder such as heart directly. Every message
 * has the same envelope: msgType, clintId and mate_type, then a json_object property. The payload
 * for json_object is built separately and stored as an escaped JSON string, not as a nested
 * object. Several builders also change game state before they serialize anything: the turn-change
 * builders advance gameFrame, reset both players' roundTime and freeze the cue ball. posToString
 * turns every vector into the shared "x@y@z" text.
 */
using UnityEngine;
using System.Globalization;
using System.Text;
using LitJson;
public class SendSocket
{
    /// <summary>
    /// Maps a caller's message code to one builder and returns that builder's text. The codes are
    /// local to this switch and differ from the Protocolegram values the builders write; for
    /// example, codes 3, 20, 22 and 23 all produce a CHANGE message. Calling this is not read-only,
    /// because some builders change scene and model state as they run.
    /// </summary>
    public static string sendMessage(int msgType)
    {
        // This stays the result for any code the switch does not list, such as 6. heart has no
        // case here either, so it can only be reached by calling it directly.
        string jsonStr = string.Empty;
        switch (msgType)
        {
            case 1: //登录
                jsonStr = loginMsg();
                break;
            case 2://击球
                jsonStr = strikeMsg();
                break;
            case 3://换台
                jsonStr = changeMsg();
                break;
            case 20://换台别人
                jsonStr = changeOtherMsg();
                break;
            case 22://换台 23
                jsonStr = changeTwentyThreeMsg();
                break;
            case 23://换台别人 23
                jsonStr = changeOtherTwentyThreeMsg();
                break;
            case 4://选择球的颜色
                jsonStr = chooseColor();
                break;
            case 21://选择球的颜色对方
                jsonStr = chooseColorOther();
                break;
            case 5://一轮结束
                jsonStr = roundOver();
                break;
            case 7:
                jsonStr = gameCatch();
                break;
            case 8:
                jsonStr = moveCueBall();
                break;
        }
        return jsonStr;
    }
    /// <summary>
    /// 登录socket服务器
    /// </summary>
    /// <returns>登录字符串</returns>
    public static string loginMsg()
    {
        // The envelope has the same layout in every builder: msgType, clintId (the name is spelled
        // exactly this way), mate_type, then json_object. The names are written literally, so any
        // renamed property changes the message text.
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("msgType");
        jsonWriter.Write((int)Protocolegram.LOGIN_ONE);
        jsonWriter.WritePropertyName("clintId");
        jsonWriter.Write(GameFactory.GetInstance().playerModel.playerCode);
        jsonWriter.WritePropertyName("mate_type");
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.mate_type);
        jsonWriter.WritePropertyName("json_object");

        // The inner object gets its own writer and buffer and is finished before it goes into the
        // outer message. If it were written with jsonWriter, it would become a real nested object
        // rather than a string value.
        StringBuilder stringBuilder2 = new StringBuilder();
        JsonWriter jsonWriter2 = new JsonWriter(stringBuilder2);
        jsonWriter2.WriteObjectStart();
        jsonWriter2.WritePropertyName("userCode");
        // playerCode is sent twice: as its raw value in clintId and as its ToString text in
        // userCode.
        jsonWriter2.Write(GameFactory.GetInstance().playerModel.playerCode.ToString());
        // remoteAddr and issuer are fixed literals, written the same way on every login and never
        // read from player or game state.
        jsonWriter2.WritePropertyName("remoteAddr");
        jsonWriter2.Write("192.168.1.1");
        jsonWriter2.WritePropertyName("issuer");
        jsonWriter2.Write("telnonor");
        jsonWriter2.WriteObjectEnd();
        // The inner JSON is passed to Write as an ordinary string, so its quotes are escaped. A
        // receiver must parse the outer object, then parse the json_object string again.
        jsonWriter.Write(stringBuilder2.ToString());
        jsonWriter.WriteObjectEnd();

        string loginString = stringBuilder.ToString();
        return loginString;
    }
    /// <summary>
    /// 换台
    /// </summary>
    /// <returns>换台字符串</returns>
    public static string changeMsg()
    {
        // These side effects run before serialization: the title progress is refreshed, and both
        // players' roundTime is reset to the match's per-round value.
        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().changeTitleProgress();
        GameFactory.GetInstance().playerModel.roundTime = GameFactory.GetInstance().gamePlayModel.roundTime;
        GameFactory.GetInstance().playerModelAnother.roundTime = GameFactory.GetInstance().gamePlayModel.roundTime;
        // Ball key 0 is the cue ball (moveCueBall reads the same key). It is made kinematic and a
        // trigger so physics stops moving it. ballDic must contain key 0 or this line fails before
        // any text is built.
        GameFactory.GetInstance().ballDic[0].transform.GetComponent<Rigidbody>().isKinematic = true;
        GameFactory.GetInstance().ballDic[0].transform.GetComponent<SphereCollider>().isTrigger = true;
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("msgType");
        jsonWriter.Write((int)Protocolegram.CHANGE);
        jsonWriter.WritePropertyName("clintId");
        jsonWriter.Write(GameFactory.GetInstance().playerModel.playerCode);
        jsonWriter.WritePropertyName("mate_type");
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.mate_type);
        jsonWriter.WritePropertyName("frame");
        // The frame counter goes up before it is written, so the message carries the new value.
        // For example, a gameFrame of 4 becomes 5 and "frame":5 is sent. A later strikeMsg also
        // reports 5, because it does not increment.
        GameFactory.GetInstance().gamePlayModel.gameFrame += 1;
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.gameFrame);
        jsonWriter.WritePropertyName("json_object");

        StringBuilder stringBuilder2 = new StringBuilder();
        JsonWriter jsonWriter2 = new JsonWriter(stringBuilder2);
        jsonWriter2.WriteObjectStart();
        // gameRule, change and serveCueBall are written as text through ToString, not as numbers
        // or booleans.
        jsonWriter2.WritePropertyName("gameRule");
        jsonWriter2.Write(GameFactory.GetInstance().gamePlayModel.gameRule.ToString());
        jsonWriter2.WritePropertyName("change");
        jsonWriter2.Write(GameFactory.GetInstance().change.ToString());
        jsonWriter2.WritePropertyName("serveCueBall");
        jsonWriter2.Write(GameFactory.GetInstance().gamePlayModel.serveCueBall.ToString());
        // Each ball in ballDic adds two properties. For ball 3 these are "3":"3" and
        // "3Pos":"x@h@z", where h is Config.ballHigh. The number of properties grows with the
        // number of balls still in ballDic.
        foreach (int ball in GameFactory.GetInstance().ballDic.Keys)
        {
            jsonWriter2.WritePropertyName(ball.ToString());
            jsonWriter2.Write(ball.ToString());
            jsonWriter2.WritePropertyName(ball + "Pos");
            jsonWriter2.Write(posToString(GameFactory.GetInstance().ballDic[ball].transform.position, true));
        }
        jsonWriter2.WritePropertyName("userCode");
        // When change is Common the local player's uid is sent as userCode; any other value sends
        // the opponent's uid.
        if (GameFactory.GetInstance().change == Change.Common)
        {
            jsonWriter2.Write(GameFactory.GetInstance().playerModel.uid.ToString());
        }
        else
        {
            jsonWriter2.Write(GameFactory.GetInstance().playerModelAnother.uid.ToString());
        }
        jsonWriter2.WriteObjectEnd();
        jsonWriter.Write(stringBuilder2.ToString());
        jsonWriter.WriteObjectEnd();
        string changeString = stringBuilder.ToString();
        return changeString;
    }
    /// <summary>
    /// Builds the same CHANGE message as changeMsg, with the same side effects and frame increment.
    /// Only the userCode choice below differs.
    /// </summary>
    public static string changeOtherMsg()
    {
        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().changeTitleProgress();
        GameFactory.GetInstance().playerModel.roundTime = GameFactory.GetInstance().gamePlayModel.roundTime;
        GameFactory.GetInstance().playerModelAnother.roundTime = GameFactory.GetInstance().gamePlayModel.roundTime;
        GameFactory.GetInstance().ballDic[0].transform.GetComponent<Rigidbody>().isKinematic = true;
        GameFactory.GetInstance().ballDic[0].transform.GetComponent<SphereCollider>().isTrigger = true;
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("msgType");
        jsonWriter.Write((int)Protocolegram.CHANGE);
        jsonWriter.WritePropertyName("clintId");
        jsonWriter.Write(GameFactory.GetInstance().playerModel.playerCode);
        jsonWriter.WritePropertyName("mate_type");
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.mate_type);
        jsonWriter.WritePropertyName("frame");
        // Every turn-change builder advances gameFrame. Each call, even one for the opponent's
        // turn, moves the shared counter on by exactly one.
        GameFactory.GetInstance().gamePlayModel.gameFrame += 1;
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.gameFrame);
        jsonWriter.WritePropertyName("json_object");

        StringBuilder stringBuilder2 = new StringBuilder();
        JsonWriter jsonWriter2 = new JsonWriter(stringBuilder2);
        jsonWriter2.WriteObjectStart();
        jsonWriter2.WritePropertyName("gameRule");
        jsonWriter2.Write(GameFactory.GetInstance().gamePlayModel.gameRule.ToString());
        jsonWriter2.WritePropertyName("change");
        jsonWriter2.Write(GameFactory.GetInstance().change.ToString());
        jsonWriter2.WritePropertyName("serveCueBall");
        jsonWriter2.Write(GameFactory.GetInstance().gamePlayModel.serveCueBall.ToString());
        foreach (int ball in GameFactory.GetInstance().ballDic.Keys)
        {
            jsonWriter2.WritePropertyName(ball.ToString());
            jsonWriter2.Write(ball.ToString());
            jsonWriter2.WritePropertyName(ball + "Pos");
            jsonWriter2.Write(posToString(GameFactory.GetInstance().ballDic[ball].transform.position, true));
        }
        jsonWriter2.WritePropertyName("userCode");
        // The userCode choice is the mirror of changeMsg: Common selects the opponent's uid
        // here and the local player's uid there.
        if (GameFactory.GetInstance().change == Change.Common)
        {
            jsonWriter2.Write(GameFactory.GetInstance().playerModelAnother.uid.ToString());
        }
        else
        {
            jsonWriter2.Write(GameFactory.GetInstance().playerModel.uid.ToString());
        }
        jsonWriter2.WriteObjectEnd();
        jsonWriter.Write(stringBuilder2.ToString());
        jsonWriter.WriteObjectEnd();
        string changeString = stringBuilder.ToString();
        return changeString;
    }
    /// <summary>
    /// 换台23
    /// </summary>
    /// <returns></returns>
    public static string changeTwentyThreeMsg()
    {
        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().changeTitleProgress();
        GameFactory.GetInstance().playerModel.roundTime = GameFactory.GetInstance().gamePlayModel.roundTime;
        GameFactory.GetInstance().playerModelAnother.roundTime = GameFactory.GetInstance().gamePlayModel.roundTime;
        GameFactory.GetInstance().ballDic[0].transform.GetComponent<Rigidbody>().isKinematic = true;
        GameFactory.GetInstance().ballDic[0].transform.GetComponent<SphereCollider>().isTrigger = true;
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("msgType");
        jsonWriter.Write((int)Protocolegram.CHANGE);
        jsonWriter.WritePropertyName("clintId");
        jsonWriter.Write(GameFactory.GetInstance().playerModel.playerCode);
        jsonWriter.WritePropertyName("mate_type");
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.mate_type);
        jsonWriter.WritePropertyName("frame");
        GameFactory.GetInstance().gamePlayModel.gameFrame += 1;
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.gameFrame);
        jsonWriter.WritePropertyName("json_object");

        StringBuilder stringBuilder2 = new StringBuilder();
        JsonWriter jsonWriter2 = new JsonWriter(stringBuilder2);
        jsonWriter2.WriteObjectStart();
        jsonWriter2.WritePropertyName("gameRule");
        jsonWriter2.Write(GameFactory.GetInstance().gamePlayModel.gameRule.ToString());
        jsonWriter2.WritePropertyName("change");
        jsonWriter2.Write(GameFactory.GetInstance().change.ToString());
        jsonWriter2.WritePropertyName("serveCueBall");
        jsonWriter2.Write(GameFactory.GetInstance().gamePlayModel.serveCueBall.ToString());
        foreach (int ball in GameFactory.GetInstance().ballDic.Keys)
        {
            jsonWriter2.WritePropertyName(ball.ToString());
            jsonWriter2.Write(ball.ToString());
            jsonWriter2.WritePropertyName(ball + "Pos");
            jsonWriter2.Write(posToString(GameFactory.GetInstance().ballDic[ball].transform.position, true));
        }
        jsonWriter2.WritePropertyName("userCode");
        if (GameFactory.GetInstance().change == Change.Common)
        {
            jsonWriter2.Write(GameFactory.GetInstance().playerModel.uid.ToString());
        }
        else
        {
            jsonWriter2.Write(GameFactory.GetInstance().playerModelAnother.uid.ToString());
        }
        // The property name is the local player's uid itself, not a fixed key. If both uids are
        // equal, the object gets the same name twice.
        jsonWriter2.WritePropertyName(GameFactory.GetInstance().playerModel.uid);
        // The value is the list's JSON text with "Ball" appended. For example, a list serialized
        // as [1,2] is sent as the string "[1,2]Ball", so the value as a whole is not valid JSON
        // until the suffix is removed.
        string listBall = JsonMapper.ToJson(GameFactory.GetInstance().playerModel.twentyThreeList) + "Ball";
        jsonWriter2.Write(listBall);
        jsonWriter2.WritePropertyName(GameFactory.GetInstance().playerModelAnother.uid);
        listBall = JsonMapper.ToJson(GameFactory.GetInstance().playerModelAnother.twentyThreeList) + "Ball";
        jsonWriter2.Write(listBall);
        jsonWriter2.WriteObjectEnd();
        jsonWriter.Write(stringBuilder2.ToString());
        jsonWriter.WriteObjectEnd();
        string changeString = stringBuilder.ToString();
        return changeString;
    }
    /// <summary>
    /// Uses the mirrored userCode choice from changeOtherMsg. The two list properties are still
    /// written in the same order: local player first, then opponent.
    /// </summary>
    public static string changeOtherTwentyThreeMsg()
    {
        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().changeTitleProgress();
        GameFactory.GetInstance().playerModel.roundTime = GameFactory.GetInstance().gamePlayModel.roundTime;
        GameFactory.GetInstance().playerModelAnother.roundTime = GameFactory.GetInstance().gamePlayModel.roundTime;
        GameFactory.GetInstance().ballDic[0].transform.GetComponent<Rigidbody>().isKinematic = true;
        GameFactory.GetInstance().ballDic[0].transform.GetComponent<SphereCollider>().isTrigger = true;
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("msgType");
        jsonWriter.Write((int)Protocolegram.CHANGE);
        jsonWriter.WritePropertyName("clintId");
        jsonWriter.Write(GameFactory.GetInstance().playerModel.playerCode);
        jsonWriter.WritePropertyName("mate_type");
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.mate_type);
        jsonWriter.WritePropertyName("frame");
        GameFactory.GetInstance().gamePlayModel.gameFrame += 1;
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.gameFrame);
        jsonWriter.WritePropertyName("json_object");

        StringBuilder stringBuilder2 = new StringBuilder();
        JsonWriter jsonWriter2 = new JsonWriter(stringBuilder2);
        jsonWriter2.WriteObjectStart();
        jsonWriter2.WritePropertyName("gameRule");
        jsonWriter2.Write(GameFactory.GetInstance().gamePlayModel.gameRule.ToString());
        jsonWriter2.WritePropertyName("change");
        jsonWriter2.Write(GameFactory.GetInstance().change.ToString());
        jsonWriter2.WritePropertyName("serveCueBall");
        jsonWriter2.Write(GameFactory.GetInstance().gamePlayModel.serveCueBall.ToString());
        foreach (int ball in GameFactory.GetInstance().ballDic.Keys)
        {
            jsonWriter2.WritePropertyName(ball.ToString());
            jsonWriter2.Write(ball.ToString());
            jsonWriter2.WritePropertyName(ball + "Pos");
            jsonWriter2.Write(posToString(GameFactory.GetInstance().ballDic[ball].transform.position, true));
        }
        jsonWriter2.WritePropertyName("userCode");
        if (GameFactory.GetInstance().change == Change.Common)
        {
            jsonWriter2.Write(GameFactory.GetInstance().playerModelAnother.uid.ToString());
        }
        else
        {
            jsonWriter2.Write(GameFactory.GetInstance().playerModel.uid.ToString());
        }
        // The per-player lists are keyed by uid, not by role, so either variant gives each
        // player's list under that player's own uid.
        jsonWriter2.WritePropertyName(GameFactory.GetInstance().playerModel.uid);
        string listBall = JsonMapper.ToJson(GameFactory.GetInstance().playerModel.twentyThreeList) + "Ball";
        jsonWriter2.Write(listBall);
        jsonWriter2.WritePropertyName(GameFactory.GetInstance().playerModelAnother.uid);
        listBall = JsonMapper.ToJson(GameFactory.GetInstance().playerModelAnother.twentyThreeList) + "Ball";
        jsonWriter2.Write(listBall);
        jsonWriter2.WriteObjectEnd();
        jsonWriter.Write(stringBuilder2.ToString());
        jsonWriter.WriteObjectEnd();
        string changeString = stringBuilder.ToString();
        return changeString;
    }
    /// <summary>
    /// 击球
    /// </summary>
    /// <returns>击球字符串</returns>
    public static string strikeMsg()
    {
        // strikeModel is read once here. All cue and ball values come from this one object, not
        // from live transforms.
        StrikeModel strikeModel = GameFactory.GetInstance().strikeModel;
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("msgType");
        jsonWriter.Write((int)Protocolegram.STRIKE);
        jsonWriter.WritePropertyName("clintId");
        jsonWriter.Write(GameFactory.GetInstance().playerModel.playerCode);
        jsonWriter.WritePropertyName("mate_type");
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.mate_type);
        jsonWriter.WritePropertyName("json_object");

        StringBuilder stringBuilder2 = new StringBuilder();
        JsonWriter jsonWriter2 = new JsonWriter(stringBuilder2);
        jsonWriter2.WriteObjectStart();
        // Here the frame is placed inside json_object rather than in the envelope, and its current
        // value is sent. That is the value set by the last turn-change builder.
        jsonWriter2.WritePropertyName("frame");
        jsonWriter2.Write(GameFactory.GetInstance().gamePlayModel.gameFrame);
        jsonWriter2.WritePropertyName("cuePos");
        // With ball set to false, the cue vectors keep their real y component instead of the fixed
        // ball height.
        jsonWriter2.Write(posToString(strikeModel.cuePos,false));
        jsonWriter2.WritePropertyName("cueRotate");
        jsonWriter2.Write(posToString(strikeModel.cueRotate, false));
        jsonWriter2.WritePropertyName("cueStrikePos");
        jsonWriter2.Write(posToString(strikeModel.cueStrikePos, false));
        jsonWriter2.WritePropertyName("cueForce");
        // Invariant culture makes the decimal separator always a dot. For example, a force of 12.5
        // is sent as "12.5" even on a device whose culture would print "12,5".
        jsonWriter2.Write(strikeModel.cueForce.ToString(CultureInfo.InvariantCulture));
        jsonWriter2.WritePropertyName("jiasaiBool");
        jsonWriter2.Write(GameFactory.GetInstance().gamePlayModel.jiasaiBool);
        jsonWriter2.WritePropertyName("rotateBallPosX");
        // Only x and y of rotateBallPos are sent.
        jsonWriter2.Write(GameFactory.GetInstance().rotateBallPos.x.ToString(CultureInfo.InvariantCulture));
        jsonWriter2.WritePropertyName("rotateBallPosY");
        jsonWriter2.Write(GameFactory.GetInstance().rotateBallPos.y.ToString(CultureInfo.InvariantCulture));
        // Unlike the change messages, only "<n>Pos" properties are written here, and the positions
        // come from strikeModel.ballPos rather than from ballDic transforms.
        foreach (int ball in strikeModel.ballPos.Keys)
        {
            jsonWriter2.WritePropertyName(ball + "Pos");
            jsonWriter2.Write(posToString(strikeModel.ballPos[ball], true));
        }
        jsonWriter2.WriteObjectEnd();
        jsonWriter.Write(stringBuilder2.ToString());
        jsonWriter.WriteObjectEnd();

        string strikeString = stringBuilder.ToString();
        // The complete strike message is written to the Unity console on every call.
        UnityEngine.Debug.Log(strikeString);
        return strikeString;
    }
    /// <summary>
    /// 选择球的颜色
    /// </summary>
    /// <returns>选择球的颜色字符串</returns>
    public static string chooseColor()
    {
        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showBallSort();
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("msgType");
        jsonWriter.Write((int)Protocolegram.CHOOSECOLOR);
        jsonWriter.WritePropertyName("clintId");
        jsonWriter.Write(GameFactory.GetInstance().playerModel.playerCode);
        jsonWriter.WritePropertyName("mate_type");
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.mate_type);
        jsonWriter.WritePropertyName("json_object");

        StringBuilder stringBuilder2 = new StringBuilder();
        JsonWriter jsonWriter2 = new JsonWriter(stringBuilder2);
        jsonWriter2.WriteObjectStart();
        jsonWriter2.WritePropertyName("chooseColor");
        // The sent colour is the opposite of the local player's sort: SolidBall sends StripeBall
        // and StripeBall sends SolidBall. Any other sort, including one not assigned yet, sends
        // PoolEightBallSort.Null.
        if (GameFactory.GetInstance().playerModel.sort == PoolEightBallSort.SolidBall)
        {
            jsonWriter2.Write(PoolEightBallSort.StripeBall.ToString());
        }
        else  if (GameFactory.GetInstance().playerModel.sort == PoolEightBallSort.StripeBall)
        {
            jsonWriter2.Write(PoolEightBallSort.SolidBall.ToString());
        }else
        {
            jsonWriter2.Write(PoolEightBallSort.Null.ToString());
        }
       
        jsonWriter2.WritePropertyName("uid");
        // The uid is the opponent's. Paired with the swapped colour, this states the opponent's
        // group from the local player's assignment.
        jsonWriter2.Write(GameFactory.GetInstance().playerModelAnother.uid);

        jsonWriter2.WriteObjectEnd();
        jsonWriter.Write(stringBuilder2.ToString());
        jsonWriter.WriteObjectEnd();

        return stringBuilder.ToString();
    }
    /// <summary>
    /// 选择球的颜色对方
    /// </summary>
    /// <returns>选择球的颜色字符串</returns>
    public static string chooseColorOther()
    {
        GameFactory.GetInstance().OnGUI += "chooseColorOther";
        GameFactory.GetInstance().initGameObj.GetComponent<InitGame>().showBallSort();
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("msgType");
        jsonWriter.Write((int)Protocolegram.CHOOSECOLOR);
        jsonWriter.WritePropertyName("clintId");
        jsonWriter.Write(GameFactory.GetInstance().playerModel.playerCode);
        jsonWriter.WritePropertyName("mate_type");
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.mate_type);
        jsonWriter.WritePropertyName("json_object");

        StringBuilder stringBuilder2 = new StringBuilder();
        JsonWriter jsonWriter2 = new JsonWriter(stringBuilder2);
        jsonWriter2.WriteObjectStart();
        jsonWriter2.WritePropertyName("chooseColor");
        // The same three-way mapping is used: SolidBall, StripeBall, or Null for anything else.
        if (GameFactory.GetInstance().playerModelAnother.sort == PoolEightBallSort.SolidBall)
        {
            jsonWriter2.Write(PoolEightBallSort.SolidBall.ToString());
        }
        else if (GameFactory.GetInstance().playerModelAnother.sort == PoolEightBallSort.StripeBall)
        {
            jsonWriter2.Write(PoolEightBallSort.StripeBall.ToString());
        }else
        {
            jsonWriter2.Write(PoolEightBallSort.Null.ToString());
        }

        jsonWriter2.WritePropertyName("uid");
        jsonWriter2.Write(GameFactory.GetInstance().playerModelAnother.uid);

        jsonWriter2.WriteObjectEnd();
        jsonWriter.Write(stringBuilder2.ToString());
        jsonWriter.WriteObjectEnd();

        return stringBuilder.ToString();
    }
    /// <summary>
    /// Ends a game with a DEFEAT message whose only payload field is winner, taken from
    /// gamePlayModel.winnerUsercode at call time.
    /// </summary>
    public static string roundOver()
    {
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("msgType");
        jsonWriter.Write((int)Protocolegram.DEFEAT);
        jsonWriter.WritePropertyName("clintId");
        jsonWriter.Write(GameFactory.GetInstance().playerModel.playerCode);
        jsonWriter.WritePropertyName("mate_type");
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.mate_type);
        jsonWriter.WritePropertyName("json_object");
        StringBuilder stringBuilder2 = new StringBuilder();
        JsonWriter jsonWriter2 = new JsonWriter(stringBuilder2);
        jsonWriter2.WriteObjectStart();
        jsonWriter2.WritePropertyName("winner");
        jsonWriter2.Write(GameFactory.GetInstance().gamePlayModel.winnerUsercode);
        jsonWriter2.WriteObjectEnd();
        jsonWriter.Write(stringBuilder2.ToString());
        jsonWriter.WriteObjectEnd();

        return stringBuilder.ToString();
    }
    /// <summary>
    /// 发送心跳包
    /// </summary>
    /// <returns>心跳包</returns>
    public static string heart()
    {
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("msgType");
        jsonWriter.Write((int)Protocolegram.HEART);
        jsonWriter.WritePropertyName("clintId");
        jsonWriter.Write(GameFactory.GetInstance().playerModel.playerCode);
        jsonWriter.WritePropertyName("mate_type");
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.mate_type);
        jsonWriter.WritePropertyName("json_object");
        // There is no payload, so json_object is written as an empty string rather than as an
        // empty object "{}".
        jsonWriter.Write(string.Empty);
        jsonWriter.WriteObjectEnd();

        return stringBuilder.ToString();
    }
    /// <summary>
    /// 给小球定义坐标
    /// </summary>
    /// <returns></returns>
    public static string gameCatch()
    {
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("msgType");
        jsonWriter.Write(7);
        jsonWriter.WritePropertyName("clintId");
        jsonWriter.Write(GameFactory.GetInstance().playerModel.playerCode);
        jsonWriter.WritePropertyName("mate_type");
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.mate_type);
        jsonWriter.WritePropertyName("json_object");
        StringBuilder stringBuilder2 = new StringBuilder();
        JsonWriter jsonWriter2 = new JsonWriter(stringBuilder2);
        jsonWriter2.WriteObjectStart();
        // Only "<n>Pos" properties are written, one per ballDic entry. All heights become
        // Config.ballHigh, so only x and z show where each ball is.
        foreach (int ball in GameFactory.GetInstance().ballDic.Keys)
        {
            jsonWriter2.WritePropertyName(ball + "Pos");
            jsonWriter2.Write(posToString(GameFactory.GetInstance().ballDic[ball].transform.position, true));
        }
        jsonWriter2.WriteObjectEnd();
        jsonWriter.Write(stringBuilder2.ToString());
        jsonWriter.WriteObjectEnd();

        return stringBuilder.ToString();
    }
    /// <summary>
    /// 移动母球方法
    /// </summary>
    /// <returns></returns>
    public static string moveCueBall()
    {
        StrikeModel strikeModel = GameFactory.GetInstance().strikeModel;
        StringBuilder stringBuilder = new StringBuilder();
        JsonWriter jsonWriter = new JsonWriter(stringBuilder);
        jsonWriter.WriteObjectStart();
        jsonWriter.WritePropertyName("msgType");
        jsonWriter.Write((int)Protocolegram.MOVECUEBALL);
        jsonWriter.WritePropertyName("clintId");
        jsonWriter.Write(GameFactory.GetInstance().playerModel.playerCode);
        jsonWriter.WritePropertyName("mate_type");
        jsonWriter.Write(GameFactory.GetInstance().gamePlayModel.mate_type);
        jsonWriter.WritePropertyName("json_object");

        StringBuilder stringBuilder2 = new StringBuilder();
        JsonWriter jsonWriter2 = new JsonWriter(stringBuilder2);
        jsonWriter2.WriteObjectStart();
        jsonWriter2.WritePropertyName("moveCueBall");
        jsonWriter2.Write(posToString(GameFactory.GetInstance().ballDic[0].transform.position, true));
        jsonWriter2.WriteObjectEnd();
        jsonWriter.Write(stringBuilder2.ToString());
        jsonWriter.WriteObjectEnd();

        return stringBuilder.ToString();
    }
    /// <summary>
    /// Builds the "x@y@z" text used for every vector in these messages. For balls the real y is
    /// replaced by Config.ballHigh, so (1.5, 0.2, -3) becomes "1.5@&lt;ballHigh&gt;@-3", with a dot
    /// whatever the device's culture.
    /// </summary>
    public static string posToString(Vector3 vect3,bool ball)
    {
        string posStr = string.Empty;
        if (ball)
        {
            // With ball set to true, the vector's y is dropped completely. The same ballHigh value
            // is written for every ball, so two balls at different heights give the same middle
            // field.
            posStr = string.Format(CultureInfo.InvariantCulture, "{0}@{1}@{2}", vect3.x, Config.ballHigh, vect3.z);
        }else
        {
            // Non-ball vectors, such as the cue position, rotation and strike point, keep all
            // three components. For example, (0.25, 1, -2) gives "0.25@1@-2".
            posStr = string.Format(CultureInfo.InvariantCulture, "{0}@{1}@{2}", vect3.x, vect3.y, vect3.z);
        }
        return posStr;
    }
}
