/// <summary>
/// Asks page script to post a score to a social wall: GetScript fills three localized strings with
/// the score, escapes each, and wraps them in single quotes inside a PostToWall call. The reply
/// "ok" maps to success and anything else to failed; the editor always answers "ok".
/// </summary>
public class JSWallPostRequest : JSRequest<WallPostResult> {
	
	private const string OK_RESPONSE = "ok";
	private SecureInt score;
	
	public JSWallPostRequest(SecureInt score) {
		this.score = score;
	}
	protected override string GetScript() {
		string description = Localization.Translate("social", "facebook_wallpost_description", new string[]{score.Value.ToString()});
		string name = Localization.Translate("social", "facebook_wallpost_name", new string[]{score.Value.ToString()});
		string caption = Localization.Translate("social", "facebook_wallpost_caption", new string[]{score.Value.ToString()});
		return string.Format("PostToWall({0}, '{1}', '{2}', '{3}');", CALLBACK_OBJECT_NAME, EscapeString(description), EscapeString(name), EscapeString(caption));
	}
	protected override WallPostResult ParseResponse(string message) {
		return message == OK_RESPONSE ? WallPostResult.success : WallPostResult.failed;
	}
	protected override string GetEditorResponse() {
		return OK_RESPONSE;
	}
}
