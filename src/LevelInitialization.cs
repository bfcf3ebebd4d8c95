/*
 * Shows a background and an overlay while running a list of initializers one after another, then
 * sends the "Next" event. Activate starts two coroutines side by side: Init walks the list and
 * waits on each step, and UpdateProgress turns the finished steps plus the running step's own
 * progress into a 0..1 value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Code about initializing game dependents.
/// 
/// It is a screen, and it shows a loading screen while initializing.
/// 
/// Initializers are given at the inspector in step-order 
/// (don't try moving this code around or you'll break things)
/// </summary>
public class LevelInitialization : InterfaceScreen {
    public bool ready { get; private set; }
    public float progress { get; private set; }

    private float internalProgress = 0;

    [SerializeField]
    private Texture2D backgroundTexture;

    [SerializeField]
    private Texture2D overlayTexture;

    [SerializeField]
    private List<Initializer> initializers;

    protected override void Activate() {
        base.Activate();
        StartCoroutine("Init");
        StartCoroutine("UpdateProgress");
    }

    private Initializer current = null;

    private IEnumerator Init() {
        internalProgress = 0;
        foreach (Initializer init in initializers) {
            if (init != null) {
                current = init;
                // Waits for the initializer's routine and then one extra frame before moving on;
                // null slots are skipped but still count toward progress.
                yield return init.Initialize();
                yield return null;
            }

            internalProgress += 1f / initializers.Count;
        }
        ready = true;
        SendEvent("Next");
    }

    private IEnumerator UpdateProgress() {
        while (!ready) {
            // Each step is worth 1/Count. Example: with four steps, two finished (0.5) and the
            // current one half done, this gives 0.5 + 0.25 * 0.5 = 0.625.
            progress = internalProgress + (1f / initializers.Count) * current.progress;
            yield return null;
        }
        progress = 1;
    }

    public Coroutine WaitUntilReady() {
        return StartCoroutine(Wait());
    }

    private IEnumerator Wait() {
        while (!ready) { yield return null; }
    }

    void OnGUI() {
        if (backgroundTexture != null)
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), backgroundTexture, ScaleMode.ScaleAndCrop);

        if (overlayTexture != null) {
            GUI.DrawTexture(GUISystem.Master.Get(GUISystem.intro_screen.overlay), overlayTexture);
        }
    }
}
