using UnityEngine;
using System.Collections;

/**
 * 	One of these is attached to each ripple. Handles its lifecycle.
 */ 
public class Ripple : MonoBehaviour 
{
	[SerializeField]
	private float fadeInTime;

	// Lifetime after fadein
	[SerializeField]
	private float lifeTime;

	private Material mat;
	private float 	 startAlpha;
	private Color 	 col;

	private void Start()
	{
		mat 		= renderer.material;
		col 		= mat.GetColor("_TintColor");
		startAlpha	= col.a;

		StartCoroutine("FadeNDie");
	}

	private IEnumerator FadeNDie() 
	{	
		// Fade in
		Timer fadeInTimer = new Timer(fadeInTime);

		while(fadeInTimer) {
			mat.SetColor("_TintColor",new Color(col.r, col.g, col.b, Mathf.Lerp(0f, startAlpha, fadeInTimer.progress)));
			yield return null;
		}

		// Wait for lifetime to expire
		Timer lifeTimer = new Timer(lifeTime);
		while(lifeTimer) {
			mat.SetColor("_TintColor",new Color(col.r, col.g, col.b, Mathf.Lerp(startAlpha, 0f, lifeTimer.progress)));
			yield return null;
		}

		Destroy(gameObject);
	}
}
