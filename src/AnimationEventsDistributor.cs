using UnityEngine;
using System.Collections.Generic;

/// <summary> A user-defined animation event distribution point </summary>
[System.Serializable] public class DistributionDescription {
	public string identifier = string.Empty;
	public List<GameObject> forwardTo = new List<GameObject>();

	public DistributionDescription(string identifier, IEnumerable<GameObject> forwardTo) {
		this.identifier = string.Intern(identifier);
		this.forwardTo = new List<GameObject>(forwardTo);
	}
}
/// <summary> 
/// Allows you to Forward(...) to a big list of GameObjects, which all need an animation event.
/// Very useful when you have a character of someone who's not important to the logic of the character scripts but can control an arbitrary Animation somewhere.
///  </summary>
[AddComponentMenu("Animation/Player Animation Events")]
public class AnimationEventsDistributor : MonoBehaviour {
	public SendMessageOptions mode = SendMessageOptions.DontRequireReceiver;
	public List<DistributionDescription> entries = new List<DistributionDescription>();
	private Dictionary<string, List<GameObject>> indexed = new Dictionary<string, List<GameObject>>();

	private void Start() {
		foreach(DistributionDescription desc in entries) {
			if(indexed.ContainsKey(desc.identifier)) {
				Add(desc); //Merges into the entry already indexed
			} else {
				indexed.Add(desc.identifier, desc.forwardTo);
			}
		}
	}
	
	/// <summary> Add a new GameObject to receive a specific message, making a new 'mini-logic' </summary>
	public bool Add(string identifier, params GameObject[] forwardTo) {
		DistributionDescription desc = new DistributionDescription(identifier, forwardTo);
		return Add(desc);
	}
	/// <summary> Add a new GameObject to receive a specific message, making a new 'mini-logic' </summary>
	public bool Add(DistributionDescription desc) {
		if(!indexed.ContainsKey(desc.identifier)) {
			entries.Add(desc);
			indexed.Add(desc.identifier, desc.forwardTo);
			return true; //New entry added! 
		} else {
			List<GameObject> gameObjs = indexed[desc.identifier];
			bool modified = false;
			foreach(GameObject go in desc.forwardTo) {
				if(!gameObjs.Contains(go)) {
					modified = true;
					gameObjs.Add(go);
				}
			}
			return modified;
		}
	}

	/// <summary> Forwards the function specified by 'func' to every object listening on that function signature </summary>
	public void Forward(string func) {
		if(!indexed.ContainsKey(func)) {
			return;
		}

		List<GameObject> gameObjs = indexed[func];
		foreach(GameObject gameObj in gameObjs) {
			gameObj.SendMessage(func, mode);
		}
	}
}
