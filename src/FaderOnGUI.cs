using System.Collections;
using UnityEngine;

// A full-screen black fade drawn over the interface, kept across level loads. It runs on real
// time, so it also fades while the game is paused.
public class FaderOnGUI : MonoBehaviour {
	private const float FADE_TIME = 0.5f;

	private float alpha;
	private float target;

	private static FaderOnGUI instance {
		get { return Singletons.GetInstance<FaderOnGUI>(true); }
	}

	public static void Maxxed() {
		instance.alpha = 1f;
		instance.target = 1f;
	}

	public static Coroutine FadeIn() {
		return instance.StartCoroutine(instance.FadeTo(0f));
	}

	public static Coroutine FadeOut() {
		return instance.StartCoroutine(instance.FadeTo(1f));
	}

	// Ends when the fade is done or when another fade takes over.
	private IEnumerator FadeTo(float to) {
		target = to;
		float last = Time.realtimeSinceStartup;
		while (target == to && alpha != to) {
			yield return null;
			float now = Time.realtimeSinceStartup;
			alpha = Mathf.MoveTowards(alpha, to, (now - last) / FADE_TIME);
			last = now;
		}
	}

	private void OnGUI() {
		if (alpha > 0f) {
			GUI.depth = -1000;
			Imaging.DrawGUIRect(new Rect(0, 0, Screen.width, Screen.height), new Color(0, 0, 0, alpha));
		}
	}
}
