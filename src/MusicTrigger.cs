/*
 * Cross-fades to its music when a matching entity enters and fades the music out when one exits,
 * using the base trigger's events.
 */
using UnityEngine;

public class MusicTrigger : EntityTrigger
{
    [SerializeField]
    private AudioAsset music;
    [SerializeField]
    private float fadeInDuration = 2f;
    [SerializeField]
    private float fadeOutDuration = 5f;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps a disabled trigger from changing the
    /// music.
    /// </summary>
    protected void OnEnable()
    {
        onEntityEnter += OnEntityEnter;
        onEntityExit += OnEntityExit;
    }
    
    protected void OnDisable()
    {
        onEntityEnter -= OnEntityEnter;
        onEntityExit -= OnEntityExit;
    }
    
    protected void OnEntityEnter(Entity e)
    {
        Music.CrossFadeMusic(music, 1f, fadeInDuration);
    }

    protected void OnEntityExit(Entity e)
    {
        Music.CrossFadeMusic(null, 1f, fadeOutDuration);
    }
}
