using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Texts, images and settings by sheet and key. The texts are the English ones of Localization.txt,
// built into the assembly; a key that the data lacks shows the key itself.
public static class Localization
{
	public class Index
	{
		public readonly GameLocalizer.Locale usedLocale;
		public readonly Dictionary<string, Dictionary<string, string>> sheets = new Dictionary<string, Dictionary<string, string>>();

		public Index(GameLocalizer.Locale usedLocale)
		{
			this.usedLocale = usedLocale;
		}
	}

	private static Index index;

	private static Dictionary<string, Texture2D> images = new Dictionary<string, Texture2D>();

	public static Index currentIndex
	{
		get
		{
			if (index == null)
			{
				index = Load();
			}

			return index;
		}
	}

	public static string Translate(string sheet, string key, params string[] args)
	{
		string text = Find(sheet, key);

		if (text == null)
		{
			return key;
		}

		for (int i = 0; i < args.Length; i++)
		{
			text = text.Replace("{" + i + "}", args[i]);
		}

		return text;
	}

	// The art is not shipped: each image is what Resources gives for "sheet/key".
	public static Texture2D GetImage(string sheet, string key)
	{
		string name = sheet + "/" + key;
		Texture2D image;

		if (!images.TryGetValue(name, out image))
		{
			image = (Texture2D)Resources.Load(name, typeof(Texture2D));
			images[name] = image;
		}

		return image;
	}

	public static bool GetBool(string sheet, string key, bool defaultValue)
	{
		string text = Find(sheet, key);
		return text == null ? defaultValue : text == "true";
	}

	private static string Find(string sheet, string key)
	{
		Dictionary<string, string> texts;
		string text;

		if (currentIndex.sheets.TryGetValue(sheet, out texts) && texts.TryGetValue(key, out text))
		{
			return text;
		}

		return null;
	}

	// "[sheet]" starts a sheet, "key = text" adds to it; blank lines and lines starting with # are skipped.
	private static Index Load()
	{
		Index loaded = new Index(new GameLocalizer.Locale(GameLocalizer.Language.English, GameLocalizer.Country.USA));
		Dictionary<string, string> sheet = null;

		using (StreamReader reader = new StreamReader(typeof(Localization).Assembly.GetManifestResourceStream("Localization.txt")))
		{
			string line;

			while ((line = reader.ReadLine()) != null)
			{
				line = line.Trim();

				if (line.Length == 0 || line[0] == '#')
				{
					continue;
				}

				if (line[0] == '[')
				{
					sheet = new Dictionary<string, string>();
					loaded.sheets[line.Substring(1, line.Length - 2)] = sheet;
					continue;
				}

				int split = line.IndexOf('=');
				sheet[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
			}
		}

		return loaded;
	}
}
