/*
 * On first enable across all instances, registers one static handler that reports each new Quality
 * option value.
 */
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
            GA.API.Design.NewEvent(string.Format("settings:quality:{0}", quality));
        };
        Manager.Get<Quality>().onValueChanged += listener;
    }

}
