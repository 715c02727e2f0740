// Stands in for the Java SmartFox client plug-in com.example.smart_android.GameSmartFoxAndroid.
// smartConnect opens TCP to the server stand-in; every later call goes out as one JSON line
// {"call":"<method>","args":[...]} (Java ints as JSON numbers); every line back
// {"to":"<GameObject>","method":"<method>","text":"<payload>"} is handed to UnityPlayer.UnitySendMessage.
// The server itself sends smartCallbackConnection "true" on accept; a failed connect delivers "false",
// a connection dropped by the other end smartCallbackReconnection "CONNECTION_LOST". Once the login's
// user attribute is delivered, the app's activity is told (it then fetches the bound cue's address).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using com.unity3d.player;

namespace com.example.smart_android
{
	public class GameSmartFoxAndroid
	{
		const string CallBack = "SmartFoxCallBack";
		static readonly GameSmartFoxAndroid instance = new GameSmartFoxAndroid();
		readonly object gate = new object();
		TcpClient client;
		StreamWriter writer;

		/// <summary>Setting of the client: when set, the port it connects to instead of the one the game names.</summary>
		public static string serverPort;

		public static GameSmartFoxAndroid getInstance() { return instance; }

		public void smartInit() { Close(); }

		public void smartConnect(string host, string port)
		{
			Close();
			TcpClient c = new TcpClient();
			lock (gate) client = c;
			new Thread(() => Run(c, host, int.Parse(serverPort ?? port))) { IsBackground = true, Name = "SmartFox client" }.Start();
		}

		void Run(TcpClient c, string host, int port)
		{
			StreamReader reader;
			try {
				c.Connect(host, port);
				NetworkStream stream = c.GetStream();
				reader = new StreamReader(stream, new UTF8Encoding(false));
				lock (gate) {
					if (client != c) { c.Close(); return; }
					writer = new StreamWriter(stream, new UTF8Encoding(false)) { AutoFlush = true };
				}
			} catch (Exception) {
				if (Drop(c)) UnityPlayer.UnitySendMessage(CallBack, "smartCallbackConnection", "false");
				return;
			}
			try {
				string line;
				while ((line = reader.ReadLine()) != null) {
					using (JsonDocument d = JsonDocument.Parse(line)) {
						JsonElement r = d.RootElement;
						string to = r.TryGetProperty("to", out JsonElement t) ? t.GetString() : CallBack;
						string method = r.GetProperty("method").GetString();
						UnityPlayer.UnitySendMessage(to ?? CallBack, method, r.GetProperty("text").GetString() ?? "");
						if (method == "smartCallbackUserAttribute") UnityPlayer.currentActivity.loggedIn();   // its answer comes after this one, when the userCode is known
					}
				}
			} catch (IOException) {
			} catch (ObjectDisposedException) {
			}
			if (Drop(c)) UnityPlayer.UnitySendMessage(CallBack, "smartCallbackReconnection", "CONNECTION_LOST");
		}

		// Forgets c if it is still the current connection; false when it was closed or replaced here.
		bool Drop(TcpClient c)
		{
			lock (gate) {
				if (client != c) return false;
				client = null;
				writer = null;
			}
			c.Close();
			return true;
		}

		void Close()
		{
			TcpClient c;
			lock (gate) { c = client; client = null; writer = null; }
			if (c != null) c.Close();
		}

		void Send(string call, params object[] args)
		{
			string line = JsonSerializer.Serialize(new Dictionary<string, object> { { "call", call }, { "args", args } });
			lock (gate) {
				if (writer == null) return;
				try { writer.WriteLine(line); } catch (Exception) { }
			}
		}

		public void smartDisconnect() { Close(); }
		public void dissconnect() { Close(); }
		public void smartKill() { Close(); }
		public void smartLogin(string name, string password, string zone, string token) { Send("smartLogin", name, password, zone, token); }
		public void smartJoinRoom(string code) { Send("smartJoinRoom", code); }
		public void smartCreateSFSGame(string roomName) { Send("smartCreateSFSGame", roomName); }
		public void smartJoinReconnectRoom(string roomName) { Send("smartJoinReconnectRoom", roomName); }
		public void smartMessage(string message) { Send("smartMessage", message); }
		public void smartExtension(string cmd, string key, string json) { Send("smartExtension", cmd, key, json); }
		public void smartRoomAttribute(string roomName, string type) { Send("smartRoomAttribute", roomName, type); }
		public void smartUserAttribute(string roomName, string uname) { Send("smartUserAttribute", roomName, uname); }
		public void smartPlayerUserAttribute(string roomName) { Send("smartPlayerUserAttribute", roomName); }
		public void smartCountDown(string cmd, string roomName, string time, string total_time) { Send("smartCountDown", cmd, roomName, time, total_time); }
		public void addUserVariable(string key, string value) { Send("addUserVariable", key, value); }
		public void addRoomVariableUid(string key, string uid) { Send("addRoomVariableUid", key, uid); }
		public void smartMatchCountDown(string cmd, string roomName, string gameType) { Send("smartMatchCountDown", cmd, roomName, gameType); }
		public void smartServer(string cmd, string roomName, string messageKey, string message) { Send("smartServer", cmd, roomName, messageKey, message); }
		public void smartChange(string cmd, string roomName, string messageKey, string message, string change_user, int frame, string change) { Send("smartChange", cmd, roomName, messageKey, message, change_user, frame, change); }
		public void smartHeart() { Send("smartHeart"); }
		public void smartRoundOver(string room, string win_userID, string if_black8_over) { Send("smartRoundOver", room, win_userID, if_black8_over); }
		public void smartCreateRoom(string gameType, string mode_value) { Send("smartCreateRoom", gameType, mode_value); }
		public void smartCreateMemoryRoom(string create_room_type, string room_name, string create_expend_type) { Send("smartCreateMemoryRoom", create_room_type, room_name, create_expend_type); }
		public void smartJoinPrivateRoom(string roomName) { Send("smartJoinPrivateRoom", roomName); }
		public void smartListInfo(string cmd, string userCode, int pageSize, int pageNow) { Send("smartListInfo", cmd, userCode, pageSize, pageNow); }
		public void smartFollow(string other_uid, string gz_type) { Send("smartFollow", other_uid, gz_type); }
		public void smartRemoveCreateRoom(string roomName) { Send("smartRemoveCreateRoom", roomName); }
		public void smartChangeRoomName(string roomName, string newRoomName) { Send("smartChangeRoomName", roomName, newRoomName); }
		public void smartMatchActivity(string cmd, string team_code) { Send("smartMatchActivity", cmd, team_code); }
		public void smartUserRoomName(string roomName) { Send("smartUserRoomName", roomName); }
		public void smartJoinOrDelMemoryRoom(string cmd, string room_number, string room_type, string join_expend_type) { Send("smartJoinOrDelMemoryRoom", cmd, room_number, room_type, join_expend_type); }
		public void smartSendExpression(string cmd, string send_content, string send_user_name, string send_type) { Send("smartSendExpression", cmd, send_content, send_user_name, send_type); }
		public void smartMoveBallArm(string cmd, string roomName, string cueRotate) { Send("smartMoveBallArm", cmd, roomName, cueRotate); }
		public void smartWhetheOline(string cmd, string userCode, string whether_online) { Send("smartWhetheOline", cmd, userCode, whether_online); }
		public void smartSpectatorJoinRoom(string roomName) { Send("smartSpectatorJoinRoom", roomName); }
		public void smartGuidanceStatistic(string guidance) { Send("smartGuidanceStatistic", guidance); }
	}
}
