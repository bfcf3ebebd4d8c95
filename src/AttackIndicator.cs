/*
 * Screen-space icon drawn above a world anchor: Spawn sets the anchor, offset and timing, and
 * OnGUI fades the icon by Curve and projects it each frame. The object destroys itself once the
 * anchor is gone, or after duration seconds when the three-argument Spawn is used.
 */
using System.Collections;
using UnityEngine;

public class AttackIndicator : MonoBehaviour 
{
	Transform Anchor;
	Vector3 offset;

	bool IsActive;

	float Duration;
	float StartTime;

	[SerializeField]
	Texture2D AttackIndicatorIcon;

	[SerializeField]
	AnimationCurve Curve;

	public void Spawn(Transform anchor, Vector3 offset)
	{
		this.Anchor  = anchor;
		this.offset  = offset;
		this.IsActive = true;
		this.StartTime = Time.time;
		// The two-argument Spawn starts no timer, so Duration here only scales the fade curve.
		this.Duration = 8f;
	}

	public void Spawn(Transform anchor, Vector3 offset, float duration)
	{
		Spawn(anchor, offset);
		Duration = duration;
		StartCoroutine(SelfDestroy());
	}

	void OnGUI()
	{
		if (Anchor)
		{
			if (IsActive)
			{
				// Alpha is Curve at elapsed time divided by Duration; for example, 2 s into an 8 s
				// Duration samples Curve(0.25).
				GUI.color = new Color(1,1,1,Curve.Evaluate((Time.time - StartTime) / Duration));
				
				Rect sizeArgs = GUISystem.Master.Get (GUISystem.hud.attack_indicator);
				var position = Camera.main.WorldToScreenPoint(Anchor.position + offset);
				// Screen points have y counted up from the bottom while GUI y counts down, so y is
				// flipped and the rect is centred on the projected point.
				var rect = new Rect(position.x - sizeArgs.width / 2, Screen.height - position.y - sizeArgs.height / 2, sizeArgs.width, sizeArgs.height);
				GUI.DrawTexture (rect, AttackIndicatorIcon);
				GUI.color = Color.white;
			}
		}
		else
		{
			Destroy(gameObject);
		}
	}

	IEnumerator SelfDestroy()
	{
		yield return new WaitForSeconds(Duration);
		Destroy(gameObject);
	}
}
