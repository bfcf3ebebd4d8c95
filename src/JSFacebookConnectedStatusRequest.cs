/**
 * Asks the page for the player already logged in, without a login dialog; the page answers as it
 * does for a login, with nothing when nobody is logged in.
 */
public class JSFacebookConnectedStatusRequest : JSFacebookUserRequest
{
	protected override string GetScript()
	{
		return string.Format("GetLoginStatus({0});", CALLBACK_OBJECT_NAME);
	}
}
