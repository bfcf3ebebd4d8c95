/*
 * When a collider on one of the trigger layers enters, raises a LegolasTriggeredEvent with
 * identifier "TaurielIntro", enters cutscene mode and plays the camera pan. It leaves cutscene
 * mode five seconds later.
 */
using System.Collections;
using UnityEngine;

public class TriggeredTaurielCutscene : MonoBehaviour
{
    [SerializeField]
    private Animation cameraPanAnimationComponent;
    [SerializeField]
    private string cameraPanName;
    [SerializeField]
    private LayerMask triggerLayers;

    protected void OnTriggerEnter(Collider c)
    {
        if (triggerLayers.Contains(c.gameObject.layer))
        {
            DoCutscene();
        }
    }

    private void DoCutscene()
    {
        // Stopping first means a repeat trigger within five seconds pushes the exit back instead
        // of sending two exit events.
        StopCoroutine("Cutscene");
        StartCoroutine("Cutscene");
    }

    private IEnumerator Cutscene()
    {
        GameEvents.Invoke(new TriggerLegolasAnim.LegolasTriggeredEvent("TaurielIntro"));

        GameEvents.Invoke(new EnterCutsceneEvent());
        cameraPanAnimationComponent.Play(cameraPanName);

        yield return new WaitForSeconds(5f);

        GameEvents.Invoke(new ExitCutsceneEvent());
    }
}
