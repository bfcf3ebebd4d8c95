/*
 * At Start, gathers every ManagedParticle-tagged object whose position lies inside this collider's
 * bounds. When a collider on one of the layers in layer enters the trigger, that set is subscribed
 * to the ParticleManager under this object; it is unsubscribed on exit.
 */
using UnityEngine;
using System.Collections.Generic;

public class ParticleSubscriberTrigger : MonoBehaviour 
{
	/// <summary>
	/// Looked up by tag on first access and cached after that.
	/// </summary>
	ParticleManager particleManager 	{ get {if(_particleManager == null) _particleManager = Hierarchy.GetComponentWithTag<ParticleManager>("ParticleManager"); return _particleManager;} 	}
	ParticleManager 			_particleManager;

	List<GameObject> particles = new List<GameObject>();
	
	[SerializeField] LayerMask layer;

	void Start () 
	{
		Transform[] parts = Hierarchy.GetComponentsWithTag<Transform>("ManagedParticle").ToArray();
		for(int i = 0;i<parts.Length;i++)
		{
			// Membership is fixed at Start; particles moved into the bounds later are not
			// included.
			if( collider.bounds.Contains(parts[i].position) )
			{
				particles.Add(parts[i].gameObject);
			}
		}
	}

	void OnTriggerEnter( Collider c )
	{
		if(layer.Contains(c.gameObject.layer))
		{
			particleManager.Subscribe(particles.ToArray(), this.gameObject);
		}
	}

	void OnTriggerExit( Collider c )
	{
		if(layer.Contains(c.gameObject.layer))
		{	
			particleManager.UnSubscribe(particles.ToArray(), this.gameObject);
		}
	}
}
