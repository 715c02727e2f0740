// Game server stand-in: one client connection (a SmartFox session). Reads one JSON call a line
// {"call":"<method>","args":[...]} and writes one line a reply {"to":"<GameObject>","method":"<method>","text":"<payload>"}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace Server
{
	public class Session
	{
		public readonly int Id;
		public User User;                 // null until logged in
		public string Room;               // SmartFox room joined ("lobby" or a game room), null when none
		readonly GameServer server;
		readonly TcpClient client;
		readonly StreamWriter writer;

		internal Session(GameServer server, TcpClient client, int id)
		{
			this.server = server;
			this.client = client;
			Id = id;
			writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
		}

		// Sends a callback to the client's SmartFoxCallBack, told in the log unless log is false.
		public void Send(string method, string text, bool log = true)
		{
			string line = GameServer.Json(new Dictionary<string, string> { { "to", "SmartFoxCallBack" }, { "method", method }, { "text", text } });
			lock (writer) {
				try { writer.WriteLine(line); } catch (Exception) { return; }
			}
			if (log) server.Write("#" + Id + " <- " + method + " " + GameServer.Short(text));
		}

		public void Close() { client.Close(); }

		internal void Run()
		{
			try {
				server.Opened(this);
				StreamReader reader = new StreamReader(client.GetStream(), new UTF8Encoding(false));
				string line;
				while ((line = reader.ReadLine()) != null) {
					string call;
					string[] args;
					try {
						using (JsonDocument d = JsonDocument.Parse(line)) {
							call = d.RootElement.GetProperty("call").GetString();
							args = d.RootElement.GetProperty("args").EnumerateArray().Select(e =>
								e.ValueKind == JsonValueKind.String ? e.GetString() : e.ValueKind == JsonValueKind.Null ? null : e.GetRawText()).ToArray();
						}
					} catch (Exception e) {
						server.Write("#" + Id + " bad line: " + e.Message);
						continue;
					}
					server.Handle(this, call, args);
				}
			} catch (IOException) {
			} catch (ObjectDisposedException) {
			}
			client.Close();
			server.Closed(this);
		}
	}
}
