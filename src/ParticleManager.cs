/*
 * Starts and stops tagged particle systems by combining a subscriber count per system with rules
 * for each quality level. Start wraps each object tagged "ManagedParticle" and records which ones
 * any setting names, by object name, in its enable or disable list. Update watches the active
 * quality level and, on a change, marks matching systems culled or unculled. Subscribe and
 * UnSubscribe adjust counts. After every change, UpdateParticles plays a system only when it has
 * subscribers and is not culled.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class ParticleSetting {
	/// <summary>
	/// Compared with QualitySettings.names; the two lists match managed particles by object name
	/// only.
	/// </summary>
	public string qualityLevelName;
	public GameObject[] particlesTypesToDisable;
	public GameObject[] particlesTypesToEnable;
}

[System.Serializable]
public class ManagedParticle {
	public ParticleSystem particle;
	/// <summary>
	/// Subscribe and UnSubscribe change this count; the subscriber object itself is never stored.
	/// </summary>
	public int subscribers = 0;
	public bool qualityCulled = false;
}

public class ParticleManager : MonoBehaviour 
{

	string currentQualitySetting;
	string prevQuality;

	[SerializeField] List<ParticleSetting> settings = new List<ParticleSetting>();
	List<ParticleSystem> qualityControlledParticles = new List<ParticleSystem>();
	List<ManagedParticle> managedParticles = new List<ManagedParticle>();


	void Start()
	{
		var tempParticles = Hierarchy.GetComponentsWithTag<Transform>("ManagedParticle").ToArray();
		for(int i = 0; i < tempParticles.Length;++i) {
			ManagedParticle tempPart = new ManagedParticle();
			tempPart.particle = tempParticles[i].gameObject.GetComponent<ParticleSystem>();
			managedParticles.Add(tempPart);
		}

		//populate qualityControlledParticles list, to be used for configurations
		foreach(ManagedParticle m in managedParticles) {
			bool hasFoundSetting = false;
			foreach(ParticleSetting ps in settings) {
				foreach(GameObject pGO in ps.particlesTypesToDisable) {
					// hasFoundSetting stops a system from being added twice when several lists
					// name it.
					if(pGO.name == m.particle.name && hasFoundSetting == false) {
						qualityControlledParticles.Add(m.particle);
						hasFoundSetting = true;
					}
				}
				foreach(GameObject pGO in ps.particlesTypesToEnable) {
					if(pGO.name == m.particle.name && hasFoundSetting == false) {
						qualityControlledParticles.Add(m.particle);
						hasFoundSetting = true;
					}
				}
			}
		}
		UpdateParticles();
	}


	void Update()
	{
		// This runs every frame. prevQuality starts null, so the first frame always applies the
		// current level.
		currentQualitySetting = QualitySettings.names[QualitySettings.GetQualityLevel()];

		if(currentQualitySetting != prevQuality) {
			ApplyChange(currentQualitySetting);
			prevQuality = currentQualitySetting;
		}
	}

	void ApplyChange(string settingName) 
	{
		// Every setting whose name matches is applied in list order, and a later one overrides an
		// earlier one. Systems the setting does not name keep their last culled state. A level
		// with no matching setting changes nothing.
		foreach(ParticleSetting s in settings) {
			if(s.qualityLevelName == settingName) {
				for(int i = 0; i < qualityControlledParticles.Count; ++i) {
					bool doesEnableThis = false;
					bool doesDisableThis = false;
					string currentName = qualityControlledParticles[i].name;
					for(int j = 0; j < s.particlesTypesToEnable.Length; ++j) {
						if(s.particlesTypesToEnable[j].name == currentName) {
							doesEnableThis = true;
						}
					}
					for(int j = 0; j < s.particlesTypesToDisable.Length; ++j) {
						if(s.particlesTypesToDisable[j].name == currentName) {
							doesDisableThis = true;
						}
					}

					if(doesEnableThis) {
						//enable any inactive / cull active particles
						foreach(ManagedParticle man in managedParticles) {
							if(man.particle == qualityControlledParticles[i]) {
								man.qualityCulled = false;
							}
						}
					}
					// The disable check runs after the enable check, so a system named in both
					// lists ends up culled.
					if(doesDisableThis) {
						//disable any particles that have a subscriber, and cull that particle from being able to activate again while quality setting is in place
						foreach(ManagedParticle man in managedParticles) {
							if(man.particle == qualityControlledParticles[i]) {
								man.qualityCulled = true;
							}
						}
					}
				}
			}
		}
		UpdateParticles();
	}

	public void Subscribe(GameObject[] particles, GameObject subscriber) 
	{
		// A system listed twice in particles gains two counts, so each UnSubscribe call has to
		// mirror its Subscribe.
		for (int i = 0; i < managedParticles.Count; i++ ) {
			foreach(GameObject o in particles) {
				if(managedParticles[i].particle.gameObject == o) {
					managedParticles[i].subscribers++;
				}
			}
		}
		UpdateParticles();
	}

	public void UnSubscribe(GameObject[] particles, GameObject subscriber) 
	{
		for(int i = 0; i < managedParticles.Count; ++i ) {
			foreach(GameObject o in particles) {
				if(managedParticles[i].particle.gameObject == o) {
					managedParticles[i].subscribers--;
				}
			}
		}
		UpdateParticles();
	}

	void UpdateParticles() 
	{
		for(int i = 0; i < managedParticles.Count; ++i) {
			// A count of zero or a cull stops the system; only a positive count with no cull plays
			// it. E.g. 2 subscribers on a level that disables it: stopped.
			if(managedParticles[i].subscribers == 0 || managedParticles[i].qualityCulled == true) {
				managedParticles[i].particle.Stop();
			}
			else if(managedParticles[i].subscribers > 0 && managedParticles[i].qualityCulled == false) {
				managedParticles[i].particle.Play();
			}
		}
	}
}
