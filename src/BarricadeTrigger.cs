/*
 * Holds a barricade up until blockDuration seconds after the first entity enters, then breaks it.
 * OnEnable restores the intact barricade and subscribes to the base enter event; the first entry
 * starts a countdown, and DoRelease swaps in broken visuals and disables the component, which
 * unsubscribes it.
 */
using System.Collections;
using UnityEngine;

public class BarricadeTrigger : EntityTrigger
{
    [SerializeField] private float blockDuration = 10f;
    [SerializeField] private Transform barricade;
    [SerializeField] private GameObject brokenBarricade;
    [SerializeField] private ParticleSystem barricadeParticles;
    [SerializeField] private ParticleSystem barricadeBreakParticles;
    [SerializeField] private AudioAsset breakSFX;

    private bool isCountingDown = false;

    protected void OnEnable()
    {
        onEntityEnter += OnEntityEnter;
        // Cleared here so that re-enabling after a break lets the next entry start a new
        // countdown.
        isCountingDown = false;

        foreach (Renderer r in barricade.GetComponentsInChildren<Renderer>())
        {
            r.enabled = true;
        }

        foreach (Collider c in barricade.GetComponentsInChildren<Collider>())
        {
            c.enabled = true;
        }

        barricadeParticles.Play();
    }

    private IEnumerator DoBlockAndRelease()
    {
        isCountingDown = true;
        yield return new WaitForSeconds(blockDuration);

        DoRelease();
    }

    private void DoRelease()
    {
        foreach (Renderer r in barricade.GetComponentsInChildren<Renderer>())
        {
            r.enabled = false;
        }

        foreach (Collider c in barricade.GetComponentsInChildren<Collider>())
        {
            c.enabled = false;
        }

        barricadeParticles.Stop();
        barricadeBreakParticles.Play();

        AudioPlayer.Blast(breakSFX, barricade.position);

        Instantiate(brokenBarricade, barricade.position, barricade.rotation);

        // Disabling runs OnDisable, so no further entries are handled until the component is
        // enabled again.
        enabled = false;
    }

    protected void OnDisable()
    {
        onEntityEnter -= OnEntityEnter;
    }

    private void OnEntityEnter(Entity ent)
    {

        if (!isCountingDown)
        {
            // Started by name, so the string must match the coroutine method's name exactly.
            StartCoroutine("DoBlockAndRelease");
        }

    }
}
