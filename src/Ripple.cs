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
		Timer t = new Timer(fadeInTime);

		while(t) {
			mat.SetColor("_TintColor",new Color(col.r, col.g, col.b, Mathf.Lerp(0f, startAlpha, t.progress)));
			yield return null;
		}

		// Wait for lifetime to expire
		Timer t2 = new Timer(lifeTime);
		while(t2) {
			mat.SetColor("_TintColor",new Color(col.r, col.g, col.b, Mathf.Lerp(startAlpha, 0f, t2.progress)));
			yield return null;
		}

		Destroy(gameObject);
	}
}
