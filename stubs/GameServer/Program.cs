// Stand-in for the online game's servers: starts the login, character and game servers on 127.0.0.1 and
// serves until it is stopped (Ctrl+C, or kill).
//   dotnet run --project stubs/GameServer [-- CS_PORT GS_PORT]     (defaults 35164 35165; the login server is on 35163)
using System;
using System.Globalization;
using System.Threading;

namespace GameServer
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int csPort = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 35164;
			int gsPort = args.Length > 1 ? int.Parse(args[1], CultureInfo.InvariantCulture) : 35165;
			using Servers servers = new Servers(csPort, gsPort);
			servers.Start();
			Console.WriteLine("accounts: knight / sword (with a character), squire / shield (none yet)");
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
			stop.WaitOne();
			return 0;
		}
	}
}
