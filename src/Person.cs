using System.Collections;
using UnityEngine;

/**
 * A player as the server's "player" table and the page's login answer give it: fb_id, name and
 * picture (an address). The picture is downloaded from there; until then, or when that fails, it
 * stays a blank texture.
 */
public class Person
{
	public string id { get; private set; }
	public string name { get; private set; }
	public string pictureUrl { get; private set; }
	public Texture2D picture { get; private set; }

	public static Person Create(Hashtable data)
	{
		Person person = new Person();
		person.id = data["fb_id"].ToString();
		person.name = (string)data["name"];
		person.pictureUrl = (string)data["picture"];
		person.picture = new Texture2D(1, 1);
		if (!string.IsNullOrEmpty(person.pictureUrl))
		{
			Coroutines.Run(person.DownloadPicture());
		}
		return person;
	}

	private IEnumerator DownloadPicture()
	{
		WWW www = new WWW(pictureUrl);
		yield return www;
		if (string.IsNullOrEmpty(www.error))
		{
			www.LoadImageIntoTexture(picture);
		}
	}
}
