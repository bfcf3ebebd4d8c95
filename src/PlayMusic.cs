/*
 * After an optional delay, fades its asset to the set volume through Music; CROSSFADE also fades
 * out every other playing asset, while BLEND leaves them playing.
 */
using UnityEngine;
using System.Collections;

public class PlayMusic : MonoBehaviour
{
    public enum Mode
    {
        CROSSFADE,
        BLEND
    }

    public Mode mode;
    public AudioAsset asset;

    public float delay;
    public float volume = 1.0f;
    public float fadeDuration = 1.0f;

    IEnumerator Start()
    {
        if (delay > 0.0f) yield return new WaitForSeconds(delay);

        if (mode == Mode.BLEND)
        {
            Music.FadeAsset(asset, volume, fadeDuration);
        }
        else if (mode == Mode.CROSSFADE)
        {
            Music.CrossFadeMusic(asset, volume, fadeDuration);
        }
    }
}
