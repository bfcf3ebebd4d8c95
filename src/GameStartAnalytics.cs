/*
 * On Start, reports fullscreen state, whether listener volume is above zero, and the current
 * Quality option value.
 */
using UnityEngine;
using Options;

public class GameStartAnalytics : MonoBehaviour {

    protected void Start() {
        TrackSettings();
    }

    void TrackSettings() {
        bool fullScreen = Screen.fullScreen;
        bool audio = AudioListener.volume > 0f;
        string quality = Manager.Get<Quality>().Value;
        HobbitAnalytics.TrackGameInit(fullScreen, audio, quality);
    }

}
