/*
 * Runs the sequence for a collected pickup. Listed renderers switch to their fade materials, then
 * an effect and a sound spawn. Over half a second the renderers fade toward transparent white
 * while the graphic rises one unit and spins. Afterwards the trailing particle system is stopped
 * and detached, so destroying the pickup does not remove it.
 */
using UnityEngine;
using System.Collections;

public class Pickup : MonoBehaviour 
{	
	[System.Serializable]
	public class FadeableRenderer {
		public Renderer rennie;
		public Material fadeMat;
		[HideInInspector]
		public Color startColor;
	}

	public struct CollectedEvent {
		public readonly Pickup pickup;
		public readonly GameObject collector;

		public CollectedEvent(Pickup pickup, GameObject collector) {
			this.pickup = pickup;
			this.collector = collector;
		}
	}

	public enum PickupType{
		health,
		score,
		dummy
	}

	public PickupType pickupType {
		get {
			return _pickupType;
		}
	}

	[SerializeField] PickupType _pickupType;

	[SerializeField] Transform gfxTransform;
	[SerializeField] ParticleSystem pickupFX;
	public float pickupValue;
	/// <summary>
	/// PickupCollector sets this after collection, so a second trigger entry is ignored.
	/// </summary>
	public bool pickedUp;
	[SerializeField] FadeableRenderer[] fadeableRendererSettings;
	[SerializeField] Renderer fadeableRenderer;
	[SerializeField] Material fadeMaterial;
	[SerializeField] GameObject effectForPickup;
	Material material;
	[SerializeField] AudioAsset pickupSFX;

	protected void Awake () 
	{
		// This is a copy for each instance, so fading its colour leaves the shared fadeMaterial
		// unchanged.
		material = new Material(fadeMaterial);

	}
	
	public void OnPickedUp() 
	{
		StartCoroutine(PickupSequence());
	}

	IEnumerator PickupSequence() 
	{
		foreach(FadeableRenderer rendy in fadeableRendererSettings) {
			// The colour is read before the swap, so each renderer fades from its own colour
			// rather than the fade material's.
			rendy.startColor = rendy.rennie.material.color;
			rendy.rennie.material = rendy.fadeMat;
		}
		fadeableRenderer.material = material;

		Instantiate(effectForPickup, transform.position, Quaternion.identity);

		Timer t = new Timer(0.5f);
		Vector3 originalPos = gfxTransform.position;
		AudioPlayer.Blast(pickupSFX, gfxTransform.position);
		while(t) {
			Color blendColor = new Color(1,1,1,0);
			foreach(FadeableRenderer rendy in fadeableRendererSettings) {
				rendy.rennie.material.color = Color.Lerp (rendy.startColor, blendColor, t.progress);
			}
			material.color = Color.Lerp(Color.white, blendColor, t.progress);
			gfxTransform.position = Vector3.Lerp(originalPos, new Vector3(originalPos.x, originalPos.y + 1, originalPos.z), t.progress);
			// The spin rate ramps from 500 to 1000 degrees per second as progress goes from 0 to
			// 1.
			gfxTransform.RotateAround(gfxTransform.position, gfxTransform.up, Mathf.Lerp(500 * Time.deltaTime, 1000 * Time.deltaTime, t.progress));
			yield return null;
		}
		pickupFX.Stop();
		pickupFX.transform.parent = null;
		Destroy(gameObject);
	}
}
