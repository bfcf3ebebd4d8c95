/*
 * Fades black bars in at the top and bottom of the screen, so the visible area approaches a 2.33
 * wide aspect ratio. A coroutine moves the shared amount t toward a target, and OnGUI reads t each
 * frame to size the bars.
 */
using UnityEngine;
using System.Collections;

public class Letterbox : MonoBehaviour
{
    public const float ASPECT_RATIO = 2.33f;
    public const float DURATION = 1;

    public const int fadeDepth = -900;

    float t;

    public void Show()
	{
		Show (DURATION);
	}
	
	public void Show(float duration)
	{
		// Stopping the running fade first keeps two coroutines from writing t at once.
		StopAllCoroutines();
		StartCoroutine(DoFade(duration, 1));
	}
	
	public void Hide()
	{
		Hide(DURATION);
	}
	
	public void Hide(float duration)
	{
		StopAllCoroutines();
		StartCoroutine(DoFade(duration, 0));
	}
	
	public void Fade(float duration, float destination)
	{
		StopAllCoroutines();
		StartCoroutine(DoFade(duration, destination));
	}
	
	IEnumerator DoFade(float duration, float destination)
	{
		// Going from 0.5 to 1 with duration 1 takes 0.5 seconds, so partial fades move at the same
		// speed as full ones.
		duration *= Mathf.Abs(destination - t); // Distance-based duration
		Timer timer = new Timer(duration, true);
		float start = t;
		
		while (timer)
		{
			t = Mathf.Lerp(start, destination, timer.progress);
			yield return null;
		}
		
        // Set exactly, so t ends on the target whatever the last timer progress was.
        t = destination;
	}

    void OnGUI()
    {
        if (t > 0)
        {
            GUI.depth = fadeDepth;
            float screenWidth = Screen.width;
            float screenHeight = Screen.height;
            float visibleHeight = screenWidth / ASPECT_RATIO;
            // On a 1920x1080 screen the 2.33 area is about 824 high, so each bar is about 128
            // pixels at t = 1 and half that at t = 0.5.
            float height = (screenHeight - visibleHeight) * 0.5f * t;

            GUI.color = Color.black;
            Rect letterbox = new Rect(0, 0, Screen.width, height);
            GUI.DrawTexture(letterbox, Imaging.blankTexture);
            letterbox = new Rect(0, Screen.height - height, Screen.width, height);
            GUI.DrawTexture(letterbox, Imaging.blankTexture);
        }
    }
}
