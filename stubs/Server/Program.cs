// Game server stand-in, console entry: `dotnet run --project stubs/Server -- [--port N]` (default 9933,
// the port SmartFox.cs connects to). Each line typed on standard input is sent to every logged-in
// player as a world notice.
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
			string line;
			while ((line = Console.ReadLine()) != null)
				if (line.Trim().Length > 0) server.Notice(line);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
