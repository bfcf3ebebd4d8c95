// Runs the stand-in of the game's web server until it is stopped: Server [port] (default 8000, 0 for a free one).
using System;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		StandInServer server = StandInServer.Start(args.Length > 0 ? int.Parse(args[0]) : 8000);
		Console.WriteLine("Serving " + server.Address + "index.php");
		Thread.Sleep(Timeout.Infinite);
	}
}
