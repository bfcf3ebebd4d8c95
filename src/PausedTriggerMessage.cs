/*
 * Full-screen message shown the first time an entity enters. Display sets IsActive, which restarts
 * the Fade coroutine. FadeValue sets the GUI alpha for Draw and also hands TimeManager a modifier
 * that falls from 1 to 0 as the message fades in. The message stays for fadeDuration plus
 * displayDuration, or until a key press after MIN_DURATION, then fades out; subclasses extend
 * Draw.
 */
using UnityEngine;
using System.Collections;

public abstract class PausedTriggerMessage : EntityTrigger
{
    protected static readonly Color BG_COLOR = new Color (0, 0, 0, 0.6f);
    protected float FadeValue
    {
		get {return _fadeValue;}
		private set {
			_fadeValue = Mathf.Clamp01 (value);
			// The modifier is 1 minus the fade; for example, FadeValue 0.25 gives 0.75.
			TimeManager.AddTimeModifier (this, Mathf.Lerp (1f, 0f, _fadeValue));
		}
    }
    private float _fadeValue;

	protected bool IsActive
	{
		get { return _isActive; }
		set {
			if (_isActive != value)
			{
				_isActive = value;
				// Starting by name lets StopCoroutine("Fade") halt the previous fade, so the new
				// one starts from the current FadeValue and two fades never run together.
				StopCoroutine ("Fade");
				StartCoroutine ("Fade", _isActive);
			}
		}
	}

	bool _isActive;
	[SerializeField] float displayDuration = 4;
	[SerializeField] float fadeDuration = 0.3f;
	const float MIN_DURATION = 0.3f;
	/// <summary>
	/// Set on the first entry and never reset, so the message shows only once per component.
	/// </summary>
	bool triggered;

	protected void OnEnable()
	{
		onEntityEnter += OnEnter;
	}

	protected void OnDisable()
	{
		onEntityEnter -= OnEnter;
	}
	
	void OnEnter (Entity e)
	{
		if (!triggered)
		{
			triggered = true;
			StartCoroutine (Display ());
		}
	}

	IEnumerator Display ()
	{
		IsActive = true;
		var t = new Timer (fadeDuration + displayDuration, true);
		while (t)
		{
			// Key presses during the first MIN_DURATION seconds are ignored.
			if (t.time > MIN_DURATION && Input.anyKeyDown)
				break;
			yield return null;
		}
		IsActive = false;
	}	
	
	IEnumerator Fade (bool enable)
	{
		var start = FadeValue;
		var target = enable ? 1f : 0f;
		// The duration scales with the distance left to fade; for example, fading in from 0.5
		// takes 0.5 × 0.3 = 0.15 s.
		var duration = Mathf.Abs (target - start) * fadeDuration;
		var t = new Timer (duration, true);
		while (t)
		{
			FadeValue = Mathf.Lerp (start, target, t.progress);
			yield return null;
		}
		// Snaps to the exact target, because the last lerp step may stop short of it.
		FadeValue = target;
	}

	protected void OnGUI()
	{
        var defaultGUIColor = GUI.color;
        // Scales the current alpha and restores the colour afterwards, so other GUI drawing is
        // unaffected.
        GUI.color *= new Color (1f, 1f, 1f, FadeValue);
		Draw();
		GUI.color = defaultGUIColor;
	}

    protected virtual void Draw()
    {
        var rect = new Rect(0, 0, Screen.width, Screen.height);
        Imaging.DrawGUIRect(rect, BG_COLOR);
    }

}
