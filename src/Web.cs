using System.Collections;
using UnityEngine;

/**
 * Calls the game's web server, which serves the folder of the page the game runs in, and reads its
 * JSON replies.
 */
public static class Web
{
	public static string API_BASE_URL
	{
		get { return Support.absoluteAddress; }
	}

	// The text of the last reply read, or its error; kept for the log when a reply is refused.
	public static string lastParsedText { get; private set; }

	public static WWW Call(string url)
	{
		return new WWW(url);
	}

	// Posts the table's entries as form fields.
	public static WWW Call(string url, Hashtable form)
	{
		WWWForm fields = new WWWForm();
		foreach (DictionaryEntry entry in form)
		{
			fields.AddField((string)entry.Key, (string)entry.Value);
		}
		return new WWW(url, fields);
	}

	// The decoded reply; null when the call failed or the reply is not JSON.
	public static object ParseRequest(WWW www)
	{
		if (!string.IsNullOrEmpty(www.error))
		{
			lastParsedText = www.error;
			return null;
		}
		lastParsedText = www.text;
		return JSON.JsonDecode(www.text);
	}
}
