/*
 * Draws a labeled column of toggles, one per value the provider offers, with the current value
 * checked. Clicking an unchecked toggle makes its value current. The label and the values are
 * translated from the "game" table.
 */
using Options;
using UnityEngine;

public class StringToggle
{
    private IToggledValueProvider<string> target;
    public StringToggle(IToggledValueProvider<string> target)
    {
        this.target = target;
    }

    public void Render(string labelLocalizationKey, Rect r)
    {
        GUILayout.BeginArea(r);
        GUILayout.BeginHorizontal();
        GUILayout.Label(Localization.Translate("game", labelLocalizationKey));
        GUILayout.BeginVertical();
        foreach(var v in target.AllValues)
        {
            var check = v == target.Value;
            var result = GUILayout.Toggle(check, Localization.Translate("game", v), GUILayout.MinWidth(200));
            // Clicking the checked toggle off changes nothing, so one value always stays selected.
            if(result && !check)
            {
                target.Value = v;
            }
        }
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
    }
}
