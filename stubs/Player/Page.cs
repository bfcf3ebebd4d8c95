// Stand-in of the web page the game ran in: answers the login, login status and wall post scripts of the game's JS requests.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using UnityEngine;

// Set EngineHost.Host.Page = page.Run. A script is "Function('receiver', 'text'...);": the answer goes
// back by SendMessage("OnResponse") to the object named by the first argument, as the page did.
public class PageStandIn
{
	readonly string userId, userName, pictureUrl;
	bool loggedIn;

	// The user who logs in when the game asks; with no name, nobody does (the login is cancelled).
	public PageStandIn(string userId, string userName, string pictureUrl = "")
	{
		this.userId = userId;
		this.userName = userName;
		this.pictureUrl = pictureUrl;
	}

	public void Run(string script)
	{
		List<string> args = new List<string>();
		string answer;
		switch (Parse(script, args))
		{
			case "GetLoginStatus":
				answer = loggedIn ? User() : "";
				break;
			case "Login":
				loggedIn = !string.IsNullOrEmpty(userName);
				answer = loggedIn ? User() : "";
				break;
			case "PostToWall":
				Console.WriteLine("[page] posted to " + userName + "'s wall: " + args[2]);
				answer = "ok";
				break;
			default:
				return;
		}
		GameObject.Find(args[0]).SendMessage("OnResponse", answer);
	}

	string User()
	{
		return JsonSerializer.Serialize(new Dictionary<string, string> { { "fb_id", userId }, { "name", userName }, { "picture", pictureUrl } });
	}

	// The function's name; its quoted arguments go to args.
	static string Parse(string script, List<string> args)
	{
		int open = script.IndexOf('(');
		if (open < 0)
			return null;
		for (int i = open + 1; i < script.Length; i++)
		{
			char quote = script[i];
			if (quote != '\'' && quote != '"')
				continue;
			StringBuilder text = new StringBuilder();
			for (i++; script[i] != quote; i++)
			{
				char c = script[i];
				if (c == '\\')
				{
					c = script[++i];
					if (c == 'n')
						c = '\n';
				}
				text.Append(c);
			}
			args.Add(text.ToString());
		}
		return script.Substring(0, open).Trim();
	}
}
