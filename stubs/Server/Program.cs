// Stands in for the game's server: `dotnet run --project stubs/Server -- --port 5080 [--data DIR] [--state FILE]`.
using System;
using System.IO;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int port = 5080;
			string data = Path.Combine(AppContext.BaseDirectory, "data");
			string state = null;
			for (int i = 0; i + 1 < args.Length; i += 2) {
				switch (args[i]) {
				case "--port": port = int.Parse(args[i + 1]); break;
				case "--data": data = args[i + 1]; break;
				case "--state": state = args[i + 1]; break;
				default:
					Console.Error.WriteLine("unknown option " + args[i]);
					return 2;
				}
			}
			using (var host = Host.Start(port, data, state)) {
				Console.WriteLine("server on " + host.BaseUrl + " (data " + data + "); Ctrl+C stops it");
				var stop = new System.Threading.ManualResetEvent(false);
				Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
				stop.WaitOne();
			}
			return 0;
		}
	}
}
