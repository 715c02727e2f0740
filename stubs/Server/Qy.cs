// Game server stand-in: the HTTPS service QyServer/qy.json (PROTOCOL §10) on 127.0.0.1:5025, with a
// certificate it makes for itself. `param` is the host activity stand-in's wrapping of the game's
// request (base64 of its JSON), read back here. pid 20001 answers a page of the ranking by fighting
// capacity (the matches a user has won), the caller's own row first on page 0; pid 20051 the cue
// address bound to the user named in param (bound from the server's standard input: Bind).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Server
{
	public partial class GameServer
	{
		public const int QyPort = 5025;   // fixed in Encryption.cs
		TcpListener qyListener;
		X509Certificate2 certificate;

		// Listens for HTTPS on 127.0.0.1:port.
		public void StartQy(int port = QyPort)
		{
			using (RSA key = RSA.Create(2048)) {
				CertificateRequest request = new CertificateRequest("CN=127.0.0.1", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
				SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
				names.AddIpAddress(IPAddress.Loopback);
				names.AddDnsName("localhost");
				request.CertificateExtensions.Add(names.Build());
				using (X509Certificate2 made = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1)))
					certificate = X509CertificateLoader.LoadPkcs12(made.Export(X509ContentType.Pfx), null);
			}
			qyListener = new TcpListener(IPAddress.Loopback, port);
			qyListener.Start();
			new Thread(() => {
				while (true) {
					TcpClient c;
					try { c = qyListener.AcceptTcpClient(); } catch (Exception) { return; }
					new Thread(() => Serve(c)) { IsBackground = true, Name = "QyServer request" }.Start();
				}
			}) { IsBackground = true, Name = "QyServer accept" }.Start();
			Write("https service on 127.0.0.1:" + port);
		}

		// Binds a cue's address to a user (standard input `bind NAME ADDRESS`).
		public void Bind(string name, string address)
		{
			lock (sync) {
				User u = FindUser(name);
				if (u != null) u.CueAddress = address;
				Write(u == null ? "bind: no user " + name : "cue " + address + " bound to " + name);
			}
		}

		// One GET a connection: the query of the request line in, a JSON body out.
		void Serve(TcpClient c)
		{
			using (c)
			try {
				SslStream ssl = new SslStream(c.GetStream());
				ssl.AuthenticateAsServer(certificate);
				StreamReader reader = new StreamReader(ssl, Encoding.ASCII);
				string[] first = (reader.ReadLine() ?? "").Split(' ');
				while (!string.IsNullOrEmpty(reader.ReadLine())) { }
				string target = first.Length > 1 ? first[1] : "", body;
				Dictionary<string, string> query = target.Contains('?')
					? target.Substring(target.IndexOf('?') + 1).Split('&').Select(p => p.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "")
					: new Dictionary<string, string>();
				lock (sync) body = Qy(target.Split('?')[0], query);
				byte[] data = Encoding.UTF8.GetBytes(body ?? "");
				byte[] head = Encoding.ASCII.GetBytes((body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") +
					"\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
				ssl.Write(head);
				ssl.Write(data);
				ssl.Flush();
			} catch (Exception e) {
				Write("https: " + e.GetType().Name + ": " + e.Message);
			}
		}

		string Qy(string path, Dictionary<string, string> query)
		{
			if (path != "/QyServer/qy.json" || !query.TryGetValue("pid", out string pid) || !query.TryGetValue("param", out string param)) return null;
			JsonElement p = JsonDocument.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(param))).RootElement;
			Write("https <- pid " + pid + " " + p.GetRawText());
			string body;
			if (pid == "20001") {
				User me = users.Values.FirstOrDefault(u => u.UserCode == p.GetProperty("userCode").GetString());
				int page = p.GetProperty("pageNow").GetInt32(), size = p.GetProperty("pageSize").GetInt32();
				List<User> ranked = users.Values.OrderByDescending(Capacity).ThenBy(u => int.Parse(u.UserCode)).ToList();
				IEnumerable<User> rows = ranked.Where(u => u != me).Skip(page * size).Take(size);
				if (page == 0 && me != null) rows = rows.Prepend(me);
				body = Json(new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "user_fighting_capacity_rank", rows.Select(u => new Dictionary<string, string> {
					{ "rank", (ranked.IndexOf(u) + 1).ToString() }, { "iconType", "0" }, { "icon", u.IconUrl }, { "uname", u.Name }, { "sex", u.Sex },
					{ "circleName", "" }, { "user_fighting_capacity", Capacity(u).ToString() } }).ToList() } } } });
			} else if (pid == "20051") {
				string address = FindUser(p.GetProperty("uname").GetString())?.CueAddress;
				body = Json(new Dictionary<string, object> { { "data", address == null ? new Dictionary<string, string>() : new Dictionary<string, string> { { "macCode", address } } } });
			} else return null;
			// the service's answer is a one-element array (the client drops the first character, or every bracket)
			Write("https -> " + Short(body));
			return "[" + body + "]";
		}

		// Fighting capacity: the matches the user has won.
		int Capacity(User u) { return Played.Count(m => m.Winner == u); }
	}
}
