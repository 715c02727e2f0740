// The host program (Player): plays Unity's and the Android app's part for the game scripts.
// dotnet run --project Player -- --user NAME [--token TOKEN] [--data DIR] [--host HOST] [--port PORT]
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

public static class Program
{
    public static int Main(string[] args)
    {
        string user = "player", token = null, data = null;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--user": user = args[i + 1]; break;
                case "--token": token = args[i + 1]; break;
                case "--data": data = args[i + 1]; break;
                case "--host": Config.remoteHost = args[i + 1]; break;
                case "--port": com.example.smart_android.GameSmartFoxAndroid.serverPort = args[i + 1]; break;
            }
        }
        Host host = new Host();
        host.Start(user, token ?? "token-" + user, data ?? Path.Combine("run", user));
        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (host.running)
        {
            string line;
            if (lines.TryTake(out line)) host.Run(line);
            else if (lines.IsCompleted) break;
            else host.Frame();
        }
        return 0;
    }
}
