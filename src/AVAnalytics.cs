/*
 * Reports each click of the serialized button to HobbitAnalytics under the "topbar" screen while
 * this component is enabled.
 */
using UnityEngine;

public class AVAnalytics : MonoBehaviour {

    [SerializeField] AVButton button;

    protected void OnEnable() {
        button.onClick += TrackClick;
    }

    protected void OnDisable() {
        if(button != null)
            button.onClick -= TrackClick;
    }

    void TrackClick() {
        HobbitAnalytics.TrackButtonClick("topbar", button.name);
    }
}
