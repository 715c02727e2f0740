// Stands in for the game's SmartFox server and its zone extension, on 127.0.0.1: keeps users, rooms and
// sessions in memory and answers each call of the Java client stand-in with the callbacks of
// shared/PROTOCOL.md. Calls, extension commands and user variables are dispatched through the
// tables below; each part of the game (Login.cs, ...) registers its handlers from the constructor.
// All state is touched under one lock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;

namespace Server
{
	public partial class GameServer
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
		public TextWriter Log = Console.Out;
		public int Port { get; private set; }

		readonly object sync = new object();
		readonly Dictionary<string, User> users = new Dictionary<string, User>();
		readonly List<Room> rooms = new List<Room>();
		readonly List<Session> sessions = new List<Session>();
		// handlers: call name → (session, args); smartExtension cmd → (session, key, json); addUserVariable key → (session, value)
		readonly Dictionary<string, Action<Session, string[]>> calls = new Dictionary<string, Action<Session, string[]>>();
		readonly Dictionary<string, Action<Session, string, string>> extensions = new Dictionary<string, Action<Session, string, string>>();
		readonly Dictionary<string, Action<Session, string>> variables = new Dictionary<string, Action<Session, string>>();
		// smartServer cmd → (session, args)
		readonly Dictionary<string, Action<Session, string[]>> serverCommands = new Dictionary<string, Action<Session, string[]>>();
		TcpListener listener;
		int lastSession, lastUserCode = 100000;

		public GameServer()
		{
			calls["smartExtension"] = (s, a) => Dispatch(extensions, a[0], h => h(s, a[1], a[2]));
			calls["addUserVariable"] = (s, a) => Dispatch(variables, a[0], h => h(s, a[1]));
			AddLogin();
			AddPlay();
			AddRooms();
			AddFriendRooms();
			AddReconnect();
			AddSpectators();
			AddExpressions();
			AddHistory();
		}

		// Listens on 127.0.0.1:port (0 = a free port) and returns the port.
		public int Start(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			new Thread(Accept) { IsBackground = true, Name = "GameServer accept" }.Start();
			Write("game server on 127.0.0.1:" + Port);
			return Port;
		}

		public void Stop()
		{
			listener?.Stop();
			qyListener?.Stop();
			clock?.Dispose();
			lock (sync) foreach (Session s in sessions.ToArray()) s.Close();
		}

		// A world notice to every logged-in player (PROTOCOL §4.5: raw text).
		public void Notice(string text)
		{
			lock (sync) foreach (Session s in sessions) if (s.User != null) s.Send("smartCallbackWorldNotice", text);
		}

		public User FindUser(string name)
		{
			lock (sync) return name != null && users.TryGetValue(name, out User u) ? u : null;
		}

		void Accept()
		{
			while (true) {
				TcpClient c;
				try { c = listener.AcceptTcpClient(); } catch (Exception) { return; }
				Session s;
				lock (sync) { s = new Session(this, c, ++lastSession); sessions.Add(s); }
				new Thread(s.Run) { IsBackground = true, Name = "GameServer session " + s.Id }.Start();
			}
		}

		internal void Opened(Session s)
		{
			lock (sync) {
				Write("#" + s.Id + " connected");
				s.Send("smartCallbackConnection", "true");
			}
		}

		internal void Closed(Session s)
		{
			lock (sync) {
				sessions.Remove(s);
				if (s.User != null && s.User.Session == s) s.User.Session = null;
				Write("#" + s.Id + " closed" + (s.User == null ? "" : " (" + s.User.Name + ")"));
			}
		}

		internal void Handle(Session s, string call, string[] args)
		{
			lock (sync) {
				Write("#" + s.Id + " -> " + call + "(" + Short(string.Join(", ", args)) + ")");
				if (s.User == null && call != "smartLogin") { Write("   refused: not logged in"); return; }
				try {
					Dispatch(calls, call, h => h(s, args));
				} catch (Exception e) {
					Write("   failed: " + e.GetType().Name + ": " + e.Message);
				}
			}
		}

		void Dispatch<T>(Dictionary<string, T> table, string name, Action<T> run)
		{
			if (name != null && table.TryGetValue(name, out T h)) run(h);
			else Write("   not handled: " + name);
		}

		internal void Write(string text)
		{
			lock (Log) Log.WriteLine(text);
		}

		public static string Json(object value) { return JsonSerializer.Serialize(value, options); }

		internal static string Short(string text)
		{
			return text == null || text.Length <= 160 ? text : text.Substring(0, 160) + "…";
		}
	}
}
