/*
 * Holds the Legolas clip frozen at its starting pose until a collider on one of the trigger layers
 * enters. It then plays the clip at normal speed and raises a LegolasTriggeredEvent that uses the
 * clip name as its identifier.
 */
using UnityEngine;

public class TriggerLegolasAnim : MonoBehaviour
{
  // This component should be attached to his mesh.

  public Animation animationComponent;
  public string legolasAnimationClip;
  public LayerMask triggerLayers;

  private void Start()
  {
    PlayAnim();
    AnimationState state = animationComponent[legolasAnimationClip];
    // Playing and then setting speed to zero poses the mesh at the clip's start without advancing
    // it.
    state.speed = 0.0f;
  }

  protected void OnTriggerEnter(Collider c)
  {
    if(triggerLayers.Contains(c.gameObject.layer))
    {
      PlayAnim();
      AnimationState state = animationComponent[legolasAnimationClip];
      state.speed = 1f;
      GameEvents.Invoke(new LegolasTriggeredEvent(legolasAnimationClip));

    }
  }

  private void PlayAnim()
  {
    animationComponent.Play(legolasAnimationClip);
  }

  public struct LegolasTriggeredEvent
  {
    public readonly string identifier;

    public LegolasTriggeredEvent(string identifier)
    {
        this.identifier = identifier;
    }
  }
}
