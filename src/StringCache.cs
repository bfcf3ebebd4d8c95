using System.Collections.Generic;

// Keeps the upper and lower case forms of the strings drawn every frame, so OnGUI makes no new
// strings for them.
public static class StringCache
{
	private static Dictionary<string, string> lower = new Dictionary<string, string>();
	private static Dictionary<string, string> upper = new Dictionary<string, string>();

	public static string ToCachedLower(this string text)
	{
		string cached;
		if (!lower.TryGetValue(text, out cached))
			lower[text] = cached = text.ToLower();
		return cached;
	}

	public static string ToCachedUpper(this string text)
	{
		string cached;
		if (!upper.TryGetValue(text, out cached))
			upper[text] = cached = text.ToUpper();
		return cached;
	}
}
