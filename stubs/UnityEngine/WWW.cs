// Stand-in of the Unity engine: WWW (real HTTP through HttpClient, file:// from disk, in the background) and WWWForm. Only what the game's scripts call.
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed partial class WWWForm
	{
		StringBuilder fields = new StringBuilder();

		public void AddField(string fieldName, string value)
		{
			if (fields.Length > 0)
				fields.Append('&');
			fields.Append(WWW.EscapeURL(fieldName)).Append('=').Append(WWW.EscapeURL(value ?? ""));
		}

		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(fields.ToString()); }
		}
	}

	public sealed partial class WWW
	{
		static readonly HttpClient http = new HttpClient();

		readonly string address;
		volatile bool done;
		byte[] body = new byte[0];
		string failure;

		public WWW(string url) : this(url, (byte[])null)
		{
		}

		public WWW(string url, WWWForm form) : this(url, form.data)
		{
		}

		WWW(string url, byte[] postData)
		{
			address = url;
			Task.Run(() => Fetch(postData));
		}

		async Task Fetch(byte[] postData)
		{
			try
			{
				Uri uri;
				if (!Uri.TryCreate(address, UriKind.Absolute, out uri))
				{
					Uri page;
					if (!Uri.TryCreate(Application.absoluteURL, UriKind.Absolute, out page))
						throw new InvalidOperationException("Couldn't resolve the relative address " + address + " without a page address");
					uri = new Uri(page, address);
				}
				if (uri.IsFile)
					body = File.ReadAllBytes(uri.LocalPath);
				else
				{
					HttpResponseMessage response;
					if (postData == null)
						response = await http.GetAsync(uri);
					else
					{
						ByteArrayContent content = new ByteArrayContent(postData);
						content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
						response = await http.PostAsync(uri, content);
					}
					body = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			done = true;
		}

		public bool isDone
		{
			get { return done; }
		}

		public string error
		{
			get { return done ? failure : null; }
		}

		public string text
		{
			get
			{
				if (!done)
					return "";
				string s = Encoding.UTF8.GetString(body);
				return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
			}
		}

		// The stand-in draws nothing: the texture stays as it is.
		public void LoadImageIntoTexture(Texture2D tex)
		{
		}

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}
	}
}
