using System.Collections;

/**
 * Asks the page to log the player in. The page answers with the player as JSON (fb_id, name,
 * picture), or with nothing when nobody logs in, which cancels the request.
 */
public class JSFacebookUserRequest : JSRequest<Person>
{
	protected override string GetScript()
	{
		return string.Format("Login({0});", CALLBACK_OBJECT_NAME);
	}

	protected override Person ParseResponse(string message)
	{
		Hashtable user = JSON.JsonDecode(message) as Hashtable;
		return user == null ? null : Person.Create(user);
	}

	protected override string GetEditorResponse()
	{
		return string.Empty;
	}
}
