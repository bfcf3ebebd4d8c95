/*
 * Plays a cutscene when a LegolasTriggeredEvent carries this component's identifier, listening
 * only while enabled. It raises EnterCutsceneEvent and starts the camera pan from its beginning.
 * One second later it starts the Legolas clip, and 3.5 seconds after that it raises
 * ExitCutsceneEvent.
 */
using System.Collections;
using UnityEngine;

public class LegolasIntroCutscene : MonoBehaviour
{
  // This component should be attached to an empty.

  public Animation animationComponent;
  public string legolasAnimationClip;
  public Animation cameraPanAnimationComponent;
  public string cameraPanClip;
  public string identifier;

  protected void OnEnable()
  {
    GameEvents.Subscribe<TriggerLegolasAnim.LegolasTriggeredEvent>(OnEvent);
  }

  protected void OnDisable()
  {
    GameEvents.Unsubscribe<TriggerLegolasAnim.LegolasTriggeredEvent>(OnEvent);
  }

  private void OnEvent(TriggerLegolasAnim.LegolasTriggeredEvent evt)
  {
    if(evt.identifier == identifier)
    {
      // Stopping first makes a repeat event restart the cutscene instead of running two at once,
      // each sending its own exit.
      StopCoroutine("RunCutscene");
      StartCoroutine("RunCutscene");
    }
  }

  private IEnumerator RunCutscene()
  {
    GameEvents.Invoke(new EnterCutsceneEvent());
    cameraPanAnimationComponent.Rewind(cameraPanClip);
    cameraPanAnimationComponent.Play(cameraPanClip);

    yield return new WaitForSeconds(1.0f);

    animationComponent.Rewind(legolasAnimationClip);
    animationComponent.Play(legolasAnimationClip);


    yield return new WaitForSeconds(3.5f);

    GameEvents.Invoke(new ExitCutsceneEvent());
  }
}
