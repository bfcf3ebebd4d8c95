// Stand-in of the game's web server: index.php with the goals, leaderboard and score-saving modules, on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class StandInServer : IDisposable
{
	class Player
	{
		public string fb_id, name, picture;
		public int score;
	}

	readonly HttpListener listener = new HttpListener();
	readonly List<Player> players = new List<Player>();
	readonly string goalsFile = Path.Combine(Path.GetDirectoryName(typeof(StandInServer).Assembly.Location), "goals.json");

	// The address of the folder that index.php is in, e.g. "http://127.0.0.1:8000/".
	public string Address { get; private set; }

	// Port 0 takes a free one. Saved scores live as long as the server.
	public static StandInServer Start(int port)
	{
		if (port == 0)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		StandInServer server = new StandInServer();
		server.Address = "http://127.0.0.1:" + port + "/";
		server.listener.Prefixes.Add(server.Address);
		server.listener.Start();
		new Thread(server.Serve) { IsBackground = true }.Start();
		return server;
	}

	public void Dispose()
	{
		listener.Close();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try { context = listener.GetContext(); }
			catch (Exception) { return; }
			Reply(context);
		}
	}

	void Reply(HttpListenerContext context)
	{
		int status = 200;
		string reply;
		try
		{
			reply = Answer(context.Request);
			if (reply == null) { status = 404; reply = "not found: " + context.Request.Url.PathAndQuery; }
		}
		catch (Exception e)
		{
			status = 500;
			reply = e.Message;
		}
		byte[] bytes = Encoding.UTF8.GetBytes(reply);
		context.Response.StatusCode = status;
		context.Response.ContentType = status == 200 ? "application/json" : "text/plain";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	string Answer(HttpListenerRequest request)
	{
		NameValueCollection query = request.QueryString;
		if (!request.Url.AbsolutePath.EndsWith("/index.php"))
			return null;
		if (query["module"] == "goals")
			return JsonSerializer.Serialize(new Dictionary<string, string> { { "data", File.ReadAllText(goalsFile) } });
		if (query["module"] == "leaderboard")
			return Leaderboard(int.Parse(query["offset"]), int.Parse(query["limit"]));
		if (query["module"] == "game" && query["method"] == "save")
			return Save(ReadForm(request));
		return null;
	}

	// Best first: {"scores": [{"player": {fb_id, name, picture}, "game_data": {score}}], "collection_info": {"total": N}}
	string Leaderboard(int offset, int limit)
	{
		lock (players)
		{
			var scores = players.OrderByDescending(p => p.score).Skip(offset).Take(limit).Select(p => new
			{
				player = new { p.fb_id, p.name, p.picture },
				game_data = new { p.score }
			});
			return JsonSerializer.Serialize(new { scores, collection_info = new { total = players.Count } });
		}
	}

	// Keeps each player's best score; name and picture as last sent.
	string Save(Dictionary<string, string> form)
	{
		int score = int.Parse(form["score"]);
		lock (players)
		{
			Player player = players.Find(p => p.fb_id == form["fb_id"]);
			if (player == null)
			{
				player = new Player { fb_id = form["fb_id"], score = score };
				players.Add(player);
			}
			player.name = form["name"];
			player.picture = form["picture"];
			player.score = Math.Max(player.score, score);
		}
		return "\"RESPONSE_SUCCESS\"";
	}

	static Dictionary<string, string> ReadForm(HttpListenerRequest request)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		string body = new StreamReader(request.InputStream).ReadToEnd();
		foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
		{
			string[] parts = pair.Split('=', 2);
			form[Unescape(parts[0])] = parts.Length > 1 ? Unescape(parts[1]) : "";
		}
		return form;
	}

	static string Unescape(string text)
	{
		return Uri.UnescapeDataString(text.Replace('+', ' '));
	}
}
