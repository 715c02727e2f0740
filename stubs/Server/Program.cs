// Game server stand-in, console entry: `dotnet run --project stubs/Server -- [--port N]` (default 9933,
// the port SmartFox.cs connects to), and the HTTPS service on 5025. A line `bind NAME ADDRESS` typed on
// standard input binds a cue to a user; any other line is sent to every logged-in player as a world notice.
using System;
using System.Threading;

namespace Server
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int i = Array.IndexOf(args, "--port");
			int port = i >= 0 && i + 1 < args.Length ? int.Parse(args[i + 1]) : 9933;
			GameServer server = new GameServer();
			server.Start(port);
			server.StartQy();
			string line;
			while ((line = Console.ReadLine()) != null) {
				string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (w.Length == 3 && w[0] == "bind") server.Bind(w[1], w[2]);
				else if (line.Trim().Length > 0) server.Notice(line);
			}
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
