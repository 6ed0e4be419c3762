using System;

namespace Player
{
	/// <summary>dotnet run --project Player -- [SCENE]: builds the scene (default Boot) and reads commands from standard input.</summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			Console.Out.Flush();
			Host.Start(args.Length > 0 ? args[0] : "Boot");
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Console.WriteLine("> " + line.Trim());
				if (!Host.Run(line)) Console.WriteLine("unknown command: " + line.Trim());
			}
			return 0;
		}
	}
}
