/*
 * Draws a paged leaderboard screen over the menu background. Activate creates a fresh leaderboard
 * object, and OnGUI reads its status on each pass. An error shows a localized message chosen by
 * ErrorFeedBackKey, loading shows a loading message, and ready draws one row per entry on the
 * current page, each placed by named layout rects. Paging buttons are enabled only when a previous
 * or next page exists, and the close button sends "Next".
 */
using UnityEngine;

public class LeaderboardScreen : InterfaceScreen
{
    [SerializeField]
    private Texture2D separator;

    [SerializeField]
    private Texture2D photoFrame;
    [SerializeField]
    private GUIStyleAsset titleStyle;
    [SerializeField]
    private GUIStyleAsset titleStyleRight;
    [SerializeField]
    private GUIStyleAsset textCenterStyle;
    [SerializeField]
    private GUIStyleAsset errorText;
    [SerializeField]
    private GUIStyleAsset feedbackText;
    [SerializeField]
    private GUIStyleAsset textStyle;
    [SerializeField]
    private GUIStyleAsset textStyleRight;
    [SerializeField]
    private GUIStyleAsset nextButton;
    [SerializeField]
    private GUIStyleAsset prevButton;
    [SerializeField]
    private GUIStyleAsset counterStyle;
    [SerializeField]
    private GUIStyleAsset rewardStyle;
    [SerializeField]
    private Texture2D reward1;
    [SerializeField]
    private Texture2D reward2;
    [SerializeField]
    private Texture2D reward3;

	[SerializeField] private AudioAsset prevNextSound;

	[SerializeField] private Texture2D backgroundTexture;
	[SerializeField] private Texture2D overlayTexture;

	private Leaderboard.Leaderboard<HobbitLeaderboardEntry> leaderboard;

	protected override void Activate() {
        base.Activate();

        // A new object is created on every activation, so returning to this screen does not keep
        // the previous page or status.
        leaderboard = new Leaderboard.Leaderboard<HobbitLeaderboardEntry>(5);
	}

    /// <summary>
    /// Both server-side failures share one message. None and any other value give null, and OnGUI
    /// only asks for a key when status is Error.
    /// </summary>
    private string ErrorFeedBackKey(Leaderboard.Error error) {
        switch(error){
            case Leaderboard.Error.InvalidJSON:
                return "leaderboard_server_error_feedback";
            case Leaderboard.Error.InvalidResponse:
                return "leaderboard_server_error_feedback";
            case Leaderboard.Error.NoConnection:
                return "leaderboard_no_connection_feedback";
            case Leaderboard.Error.None:
			default:
				return null;
		}

	}

    private void OnGUI() {
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTexture, ScaleMode.ScaleAndCrop);
		GUI.DrawTexture(GUISystem.Master.Get(GUISystem.mainmenu.overlay), overlayTexture, ScaleMode.StretchToFill);

		HobbitUI.BackgroundPanel(HobbitUI.BackgroundPanelStyle.POPUP, GUISystem.Master.Get(GUISystem.generic.backdrop));

		HobbitUI.Label(HobbitUI.LabelStyle.MENU_TITLE, GUISystem.Master.Get(GUISystem.generic.title), Localization.Translate("game","leaderboard_title"), HobbitUI.GradientType.TYPE1);

		GUI.DrawTexture(GUISystem.Master.Get(GUISystem.leaderboards.separator), separator);

        ButtonUtils.Label(GUISystem.Master.Get(GUISystem.leaderboards.name_header),Localization.Translate("game", "name_title").ToUpper(), titleStyle.guiStyle, 1f, 1f, 0f);

        ButtonUtils.Label(GUISystem.Master.Get(GUISystem.leaderboards.score), Localization.Translate("game", "score_title").ToUpper(), titleStyleRight.guiStyle, 1f, 1f, 0f);

        ButtonUtils.Label(GUISystem.Master.Get(GUISystem.leaderboards.rank_header),Localization.Translate("game", "rank_title").ToUpper(), titleStyle.guiStyle, 1f, 1f, 0f);

        if (leaderboard.status == Leaderboard.Status.Error) {
            // Because None maps to null, this label relies on error being set to a real failure
            // whenever status is Error.
            ButtonUtils.Label(GUISystem.Master.Get(GUISystem.leaderboards.error_message),Localization.Translate("game", this.ErrorFeedBackKey(leaderboard.error)), errorText.guiStyle, 1f, 1f, 0f);
        }
        else if (leaderboard.status == Leaderboard.Status.Loading) {
            ButtonUtils.Label(GUISystem.Master.Get(GUISystem.leaderboards.error_message), Localization.Translate("game", "leaderboard_loading_feedback"), feedbackText.guiStyle, 1f, 1f, 0f);
        }
        else if (leaderboard.status == Leaderboard.Status.Ready) {
            // i is the row index on the current page and selects that row's layout rects.
            int i = 0;

            foreach(var entry in leaderboard.currentPage) {
                // Rects are looked up by name, so row 0 uses name_0, photo_0 and so on. Enum.Parse
                // throws if a page has more entries than the enum has numbered members.
                GUISystem.leaderboards name_rect = (GUISystem.leaderboards)System.Enum.Parse(typeof(GUISystem.leaderboards),"name_"+i,true);
                ButtonUtils.Label(GUISystem.Master.Get(name_rect), entry.person.name, textStyle.guiStyle, 1f, 1f, 0f);
                
                GUISystem.leaderboards photo_rect = (GUISystem.leaderboards)System.Enum.Parse(typeof(GUISystem.leaderboards),"photo_"+i,true);
                GUI.DrawTexture(GUISystem.Master.Get(photo_rect), entry.person.picture);
                
                GUISystem.leaderboards photoframe_rect = (GUISystem.leaderboards)System.Enum.Parse(typeof(GUISystem.leaderboards),"photoframe_"+i,true);
                // The frame is drawn after the photo so it sits on top.
                GUI.DrawTexture(GUISystem.Master.Get(photoframe_rect), photoFrame);

                GUISystem.leaderboards reward_rect = (GUISystem.leaderboards)System.Enum.Parse(typeof(GUISystem.leaderboards),"reward_"+i,true);
                // The top three ranks get a reward image in the reward slot, and other ranks show
                // their number in the matching rank slot instead.
                if (entry.rank == 1) {
                    GUI.DrawTexture(GUISystem.Master.Get(reward_rect), reward1, ScaleMode.ScaleToFit);
                }
                else if (entry.rank == 2) {
                    GUI.DrawTexture(GUISystem.Master.Get(reward_rect), reward2, ScaleMode.ScaleToFit);
                }
                else if (entry.rank == 3) {
                    GUI.DrawTexture(GUISystem.Master.Get(reward_rect), reward3, ScaleMode.ScaleToFit);
                }
                else {
                    // Swaps the six-letter reward prefix for rank: reward_3 becomes _3 after
                    // Remove(0, 6), then rank_3.
                    reward_rect = (GUISystem.leaderboards)System.Enum.Parse(typeof(GUISystem.leaderboards),reward_rect.ToString().Remove(0,6).Insert(0,"rank"),true);
                    ButtonUtils.Label(GUISystem.Master.Get(reward_rect), entry.rank.ToString(), textStyle.guiStyle, 1f, 1f, 0f);
                }

                GUISystem.leaderboards score_rect = (GUISystem.leaderboards)System.Enum.Parse(typeof(GUISystem.leaderboards),"score_"+i, true);
                ButtonUtils.Label(GUISystem.Master.Get(score_rect), entry.score.ToString(), textStyleRight.guiStyle, 1f, 1f, 0f);

                i++;
            }
        }

        // Shows the current page number and the total page count, separated by a slash.
        ButtonUtils.Label(GUISystem.Master.Get(GUISystem.leaderboards.page_number), leaderboard.currentPageNumber + " / " + leaderboard.totalPages, counterStyle.guiStyle, 1f, 1f, 0f);

        // Setting GUI.enabled before each button greys it out and ignores clicks when there is no
        // page in that direction.
        GUI.enabled = leaderboard.hasPrevPage;
        if (GUI.Button(GUISystem.Master.Get(GUISystem.leaderboards.previous), string.Empty, prevButton.guiStyle)) {
			AudioPlayer.Blast(prevNextSound);
            leaderboard.PrevPage();
			HobbitAnalytics.TrackButtonClick("leaderboard", "prev");
		}
        GUI.enabled = leaderboard.hasNextPage;
        if (GUI.Button(GUISystem.Master.Get(GUISystem.leaderboards.next), string.Empty, nextButton.guiStyle)) {
			AudioPlayer.Blast(prevNextSound);
			leaderboard.NextPage();
			HobbitAnalytics.TrackButtonClick("leaderboard", "next");
		}
        // Restoring enabled matters, otherwise the close button would be disabled whenever there
        // is no next page.
        GUI.enabled = true;

		// Close records the click and sends "Next" to leave the screen.
		if (HobbitUI.Button(HobbitUI.ButtonStyle.HIGHLIGHTED_CENTER, GUISystem.Master.Get(GUISystem.leaderboards.close), GUISystem.Master.Get(GUISystem.leaderboards.close_click), GUISystem.Master.Get(GUISystem.leaderboards.close), Localization.Translate("game","main_menu_button"), HobbitUI.GradientType.TYPE2)){
			SendEvent("Next");
			HobbitAnalytics.TrackButtonClick("leaderboard", "close");
		}
    }
}
