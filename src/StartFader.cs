/*
 * Covers the screen in black and fades it away over fadeDuration after a short delay, also raising
 * the listener volume along with the fade when audio was on at wake. Waking also resets timeScale
 * to 1.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Add this to any level that requires a start fade. Will automatically start fading in updates on awake.
/// </summary>
public class StartFader : MonoBehaviour
{
    [SerializeField]
    protected float delay = 0.3f;
    [SerializeField]
    protected float fadeDuration = 2.0f;

    private float fadeProgress = 0.0f;
    private bool doFadeAudio = false;

    protected void Awake()
    {
        Time.timeScale = 1;
        doFadeAudio = AudioListener.volume > 0.0f;

        // Starts fully black and, when audio is being faded, almost silent.
        SetProgress(0.0f);
    }

    protected IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);

        var t = new Timer(fadeDuration);
        while(t)
        {
            SetProgress(t.progress);
            yield return null;
        }
        SetProgress(1.0f);
    }

    protected void OnGUI()
    {
        // A depth of -100 draws the cover above GUI drawn at higher depths.
        GUI.depth = -100;

        var previousColor = GUI.color;
        // The cover's alpha is 1 minus progress, multiplied into the current GUI color.
        GUI.color = previousColor * new Color(1.0f, 1.0f, 1.0f, 1.0f - fadeProgress);
        Imaging.DrawGUIRect(new Rect(0, 0, Screen.width, Screen.height), Color.black);
        GUI.color = previousColor;
    }

    protected void SetProgress(float value)
    {
        fadeProgress = Mathf.Clamp01(value);

        if (doFadeAudio)
        {
            // The floor keeps volume above zero, so a StartFader waking while this fade is still
            // early sees audio as on and fades it too.
            AudioListener.volume = Mathf.Clamp(fadeProgress, 0.0001f, 1.0f);
        }
    }
}
