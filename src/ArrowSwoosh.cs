/*
 * Plays a random swoosh where a non-player arrow enters this trigger, then carries the sound along
 * the arrow's path until playback ends.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class ArrowSwoosh : MonoBehaviour
{
    [SerializeField]
    protected SphereCollider trigger;
    [SerializeField]
    protected AudioAsset[] assets = new AudioAsset[0];

    protected void OnTriggerEnter(Collider c)
    {
        Arrow arrow = c.GetComponentInParents<Arrow>();
        if (arrow != null && !IsPlayerArrow(arrow))
            PlayAsset(arrow);
    }

    protected static bool IsPlayerArrow(Arrow a)
    {
        return a.ownerType == Entity.Type.PLAYER;
    }

    private void PlayAsset(Arrow arrow)
    {
        StartCoroutine(AnimateWithArrow(arrow));
    }

    private IEnumerator AnimateWithArrow(Arrow a)
    {
        AudioPlayer player = AudioPlayer.Blast(assets.Random(), a.trans.position);
        Transform trans = player.transform;
        // Velocity is sampled once at spawn, so the sound keeps the arrow's initial heading and
        // speed even if the arrow later turns or stops.
        Vector3 vel = a.speed * a.trans.forward;

        // The null check ends the loop if the audio player object is destroyed while playing.
        while (player != null && player.isPlaying)
        {
            yield return null;
            trans.position += vel * Time.deltaTime;
        }
    }
}
