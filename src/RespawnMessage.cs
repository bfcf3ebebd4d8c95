/*
 * Draws a translated respawn message on the HUD while shown, hiding it once a three-second timer
 * started by the setter expires.
 */
using UnityEngine;

public class RespawnMessage : MonoBehaviour
{
    [SerializeField]
    private GUIStyleAsset style;

    private bool _show;
    private Timer timer = default(Timer);

    public bool show
    {
        get { return _show; }
        set
        {
            _show = value;
            if (value)
                timer = new Timer(3f);
        }
    }

    private void OnGUI()
    {
        if (!show)
            return;

        ButtonUtils.LabelWithDropShadow(GUISystem.Master.Get(GUISystem.hud.respawn_message),
                                        Localization.Translate("game", "respawn_message"), style.guiStyle);

        if (timer.expired)
            show = false;
    }
}
