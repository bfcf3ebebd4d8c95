/*
 * Keeps a single music object, created on first use and kept across scene loads, that owns one
 * looping AudioPlayer per playing asset. Static calls forward to that object. Fading an asset
 * reuses its player or makes a new one starting at zero volume. Cross-fading first queues every
 * other playing asset for fade-out, and each queued player is destroyed once its fade ends.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    private static Music _instance;

    /// <summary>
    /// An asset leaves this map as soon as its fade-out starts, so fading it in again later builds
    /// a fresh player.
    /// </summary>
    private System.Collections.Generic.Dictionary<AudioAsset,AudioPlayer> playing
        = new System.Collections.Generic.Dictionary<AudioAsset,AudioPlayer>();
    /// <summary>
    /// Assets queued for fade-out with their durations; filled just before CleanUp, which empties
    /// it.
    /// </summary>
    private System.Collections.Generic.Dictionary<AudioAsset,float> cleanupList
        = new System.Collections.Generic.Dictionary<AudioAsset,float>();

    private static Music instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = SetupMusic();
            }

            return _instance;
        }
    }

    private static Music SetupMusic()
    {
        GameObject container = new GameObject("Music Control");
        Music music = container.AddComponent<Music>();

        DontDestroyOnLoad(container);

        return music;
    }

    private AudioPlayer CreatePlayer(string identifier)
    {
        GameObject container = new GameObject(string.Format("Audio Player: {0}",identifier));
        container.transform.parent = transform;

        AudioPlayer player = container.AddComponent<AudioPlayer>();

        player.source.loop = true;

        return player;
    }

    public static Coroutine CrossFadeMusic(AudioAsset asset, float volume, float duration)
    {
        return instance._CrossFadeMusic(asset, volume, duration);
    }

    private Coroutine _CrossFadeMusic(AudioAsset asset, float volume, float duration)
    {
        foreach (var item in playing)
        {
            if (item.Key != asset)
            {
                cleanupList.Add(item.Key, duration);
            }
        }

        CleanUp();

        return FadeAsset(asset, volume, duration);
    }

    public static Coroutine FadeOutAll(float duration)
    {
        return instance._FadeOutAll(duration);
    }

    private Coroutine _FadeOutAll(float duration)
    {
        foreach (var item in playing)
        {
            cleanupList.Add(item.Key, duration);
        }

        return CleanUp();
    }

    private Coroutine CleanUp()
    {
        Coroutine longest = null;
        // Tracks the longest fade so callers can wait for the slowest one; stays null when nothing
        // was queued.
        float duration = float.NegativeInfinity;

        foreach (var item in cleanupList)
        {
            var c = StartCoroutine(FadeOutAndStop(item.Key, item.Value));

            if (item.Value > duration)
            {
                longest = c;
                duration = item.Value;
            }
        }

        cleanupList.Clear();

        return longest;
    }

    public static Coroutine FadeAsset(AudioAsset asset, float volume, float duration)
    {
        return instance._FadeAsset(asset, volume, duration);
    }

    private Coroutine _FadeAsset(AudioAsset asset, float volume, float duration)
    {
        if (asset == null)
        {
            // With no asset, this waits out the duration on a timer so callers still get something
            // to yield on; a cross-fade to null thus fades all music to silence.
            Timer t = new Timer(duration,true);
            return t.Wait();
        }

        AudioPlayer player = null;

        if (playing.ContainsKey(asset))
        {
            player = playing[asset];
        }
        else
        {
            player = CreatePlayer(asset.name);
            player.PlayAsset(asset, 0.0f);
            playing.Add(asset, player);
        }

        return player.FadeVolume(volume, duration);
    }

    private System.Collections.IEnumerator FadeOutAndStop(AudioAsset asset, float duration)
    {
        Coroutine fade = FadeAsset(asset,0.0f, duration);
        // Read after FadeAsset, which reuses this player because the asset is still in the map;
        // removing it only afterwards keeps that call from making a new player.
        AudioPlayer player = playing[asset];
        player.name += " (Removing)";
        playing.Remove(asset);

        yield return fade;
        
        Destroy(player.gameObject);
    }
}
