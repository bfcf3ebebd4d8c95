/*
 * While enabled, forwards each FacebookEvent to HobbitAnalytics as a social action named after its
 * type, with its success flag.
 */
using UnityEngine;

public class SocialAnalytics : MonoBehaviour {

    protected void OnEnable() {
        GameEvents.Subscribe<FacebookEvent>(OnFacebookEvent);
    }

    protected void OnDisable() {
        GameEvents.Unsubscribe<FacebookEvent>(OnFacebookEvent);
    }

    void OnFacebookEvent(FacebookEvent evt) {
        HobbitAnalytics.TrackSocialAction(evt.type.ToString(), evt.success);
    }
}
