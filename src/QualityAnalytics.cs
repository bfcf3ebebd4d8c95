using UnityEngine;
using Options;

public class QualityAnalytics : MonoBehaviour {
    static System.Action<string> listener;

    protected void OnEnable() {
        if(listener == null) {
            SetListener();
        }
    }

    void SetListener() {
        listener = quality => {
            string type = string.Format("settings:quality:{0}", quality);
            GA.API.Design.NewEvent(type);
        };
        Manager.Get<Quality>().onValueChanged += listener;
    }

}
