/*
 * Forwards networking and game-room requests from Unity C# to a Java singleton on Android through
 * Unity's JNI bridge. Every method except the constructor and IosOpenKey looks up the Java class,
 * fetches its instance with the static getInstance method, and calls one instance method by its
 * string name, passing the arguments in order. Nothing is returned to the caller. The two static
 * fields are overwritten by each of these methods before use, so no method relies on an earlier
 * call having filled them in.
 */
using UnityEngine;

/// <summary>
/// All members are static, so creating an instance gives nothing beyond access through the type
/// name.
/// </summary>
public class SmartFox  {

    public SmartFox()
    {
    }
    /// <summary>
    /// Holds the Java object from the most recent getInstance call. It is reassigned in every
    /// bridging method rather than cached, so it is never read before being set within the same
    /// method.
    /// </summary>
    static AndroidJavaObject _android;
    /// <summary>
    /// Holds the wrapper for the Java class from the most recent lookup. Like _android, it is
    /// replaced on every call.
    /// </summary>
    static AndroidJavaClass javaClass;

    /// <summary>
    /// Passed to the Java side as a string, not an int, so the Java smartConnect method must accept
    /// a String in that position for Unity's JNI signature matching to find it.
    /// </summary>
    static string port = "9933";
    static string room = "lobby";

    /// <summary>
    /// Sends no arguments; the Java method of the same name does the work.
    /// </summary>
    public static void smartInit()
    {
        // The class is named in dotted form. A missing class raises an exception here, before any
        // Java call is attempted.
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        // The generic argument tells Unity to wrap the returned Java object, which the following
        // line uses as the call target.
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        // Non-generic Call looks up a void Java method whose signature is built from the runtime
        // types of the arguments passed.
        _android.Call("smartInit");
    }

    public static void smartConnect()
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        // Config.remoteHost is read at the moment of the call, so a changed host only takes effect
        // on the next smartConnect.
        _android.Call("smartConnect", Config.remoteHost, port);
    }

    /// <summary>
    /// The four strings reach Java in this exact order. Swapping parameters here silently changes
    /// their meaning on the Java side.
    /// </summary>
    public static void smartLogin(string name, string password, string zoon, string token)
    {
        // This is the only method that catches exceptions. A failed class lookup or Java call is
        // discarded, so the caller returns normally with no sign that the login request never went
        // out.
        try
        {
            javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
            _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
            _android.Call("smartLogin", name, password, zoon, token);
        }
        catch (System.Exception)
        {

        }
    }

    public static void smartJoinRoom(string code)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartJoinRoom", code);
    }

    public static void smartCreateSFSGame(string roomName)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartCreateSFSGame", roomName);
    }


    public static void smartJoinReconnectRoom(string roomName)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartJoinReconnectRoom", roomName);
    }

    public static void smartMessage(string message)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartMessage", message);
    }

    /// <summary>
    /// The json argument is forwarded as an opaque string without any parsing or validation on this
    /// side.
    /// </summary>
    public static void smartExtension(string cmd, string key, string json)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartExtension", cmd, key, json);
    }

    public static void smartDisconnect()
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartDisconnect");
    }

    public static void smartRoomAttribute(string roomName, string type)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartRoomAttribute", roomName,type);
    }

    public static void smartUserAttribute(string roomName, string uname)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartUserAttribute", roomName, uname);
    }


    public static void smartPlayerUserAttribute(string roomName)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartPlayerUserAttribute", roomName);
    }

    /// <summary>
    /// Both time values are strings, so callers must format any numbers before passing them in.
    /// </summary>
    public static void smartCountDown(string cmd, string roomName,string time,string total_time)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartCountDown", cmd, roomName, time, total_time);
    }

    public static void addUserVariable(string key, string value)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("addUserVariable", key, value);
    }

    public static void addRoomVariableUid(string key, string uid)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("addRoomVariableUid", key, uid);
    }

    public static void smartMatchCountDown(string cmd, string roomName,string gameType)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartMatchCountDown", cmd, roomName, gameType);
    }
    public static void smartServer(string cmd, string roomName, string messageKey, string message)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartServer", cmd, roomName, messageKey, message);
    }
    /// <summary>
    /// The seven values sent to Java are the six parameters plus one more read from global state,
    /// as the call below shows.
    /// </summary>
    public static void smartChange(string cmd, string roomName, string messageKey
        , string message, string change_user,int frame)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        // The seventh argument is taken from GameFactory's current change value at send time and
        // turned into a string. The int frame reaches Java as a primitive int, so the Java
        // signature must take int in that slot.
        _android.Call("smartChange", cmd, roomName, messageKey, message, change_user,frame, GameFactory.GetInstance().change.ToString());
    }
    /// <summary>
    /// Has no parameters. The Java method name alone tells the Java side what to do.
    /// </summary>
    public static void smartHeart()
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartHeart");
    }
    /// <summary>
    /// The room parameter shadows the static room field, so the caller's value is the one sent.
    /// </summary>
    public static void smartRoundOver(string room, string win_userID, string if_black8_over)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartRoundOver", room ,win_userID, if_black8_over);
    }
    public static void smartCreateRoom(string gameType, string mode_value)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartCreateRoom", gameType, mode_value);
    }

    public static void smartCreateMemoryRoom(string create_room_type, string room_name,string create_expend_type)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartCreateMemoryRoom", create_room_type, room_name, create_expend_type);
    }

    public static void smartJoinPrivateRoom(string roomName)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartJoinPrivateRoom", roomName);
    }


    /// <summary>
    /// pageSize and pageNow are passed as C# ints, which map to Java int. A Java method declared
    /// with Integer or String parameters would not match.
    /// </summary>
    public static void smartListInfo(string cmd, string userCode,int pageSize,int pageNow)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartListInfo", cmd, userCode, pageSize, pageNow);
    }

    public static void smartFollow(string other_uid, string gz_type)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartFollow", other_uid, gz_type);
    }

    public static void smartRemoveCreateRoom(string roomName)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartRemoveCreateRoom", roomName);
    }

    public static void smartChangeRoomName(string roomName,string newRoomName)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartChangeRoomName", roomName, newRoomName);
    }

    public static void smartMatchActivity(string cmd, string team_code)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartMatchActivity", cmd, team_code);
    }

    public static void smartUserRoomName(string roomName)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartUserRoomName", roomName);
    }


    /// <summary>
    /// The cmd string is forwarded unchanged and the Java side decides what it means.
    /// </summary>
    public static void smartJoinOrDelMemoryRoom(string cmd, string room_number, string room_type,string join_expend_type)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartJoinOrDelMemoryRoom", cmd, room_number, room_type, join_expend_type);
    }

    public static void smartSendExpression(string cmd,string send_content,string send_user_name,string send_type)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartSendExpression", cmd, send_content, send_user_name, send_type);
    }

    public static void smartKill()
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartKill");
    }

    /// <summary>
    /// The Java method name is the string literal below, which differs from this C# method's name.
    /// Renaming either side without the other compiles cleanly but fails at runtime when the lookup
    /// finds no method.
    /// </summary>
    public static void disconnect()
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("dissconnect");
    }

    /// <summary>
    /// The rotation is sent as a string, so the caller controls its number format.
    /// </summary>
    public static void smartMoveBallArm(string cmd, string roomName, string cueRotate)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartMoveBallArm", cmd, roomName, cueRotate);
    }

    /// <summary>
    /// All three values are strings, including the online flag.
    /// </summary>
    public static void smartWhetheOline(string cmd, string userCode, string whether_online)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartWhetheOline", cmd, userCode, whether_online);
    }


    /// <summary>
    /// Follows the same lookup-then-call sequence as smartJoinRoom, but targets a separate Java
    /// method.
    /// </summary>
    public static void smartSpectatorJoinRoom(string roomName)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartSpectatorJoinRoom", roomName);
    }

    /// <summary>
    /// Has an empty body, so calls do nothing and both int arguments are ignored.
    /// </summary>
    public static void IosOpenKey(int lenth, int type)
    {
    }

    /// <summary>
    /// Like the other bridging methods, any exception from the lookup or the call propagates to the
    /// caller unhandled.
    /// </summary>
    public static void smartGuidanceStatistic(string guidance)
    {
        javaClass = new AndroidJavaClass("com.example.smart_android.GameSmartFoxAndroid");
        _android = javaClass.CallStatic<AndroidJavaObject>("getInstance");
        _android.Call("smartGuidanceStatistic", guidance);
    }
}
