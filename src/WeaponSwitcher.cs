/*
 * Shows the named limb objects for one display state. All sets are hidden first, then melee,
 * ranged plus projectile, or ranged alone is shown; NONE leaves all hidden. Start applies the
 * serialized default state.
 */
using UnityEngine;

public class WeaponSwitcher : MonoBehaviour {

	public enum DisplayState { NONE, MELEE, RANGED, RANGEDNOPROJECTILE }

	LimbLookup limbLookup;

	DisplayState state;
	public DisplayState State {
		get { return state; }
		// Skips work when the state is unchanged. Before Start, state starts at NONE, so assigning
		// NONE then does nothing.
		set { if(state != value) SetVisibility(value); }
	}

    [SerializeField]
    string[] meleeWeaponNames, rangedWeaponNames, projectileNames;

	[SerializeField]
    DisplayState defaultState;

	/// <summary>
	/// Found in Awake so the lookup exists before Start and any State assignment use it.
	/// </summary>
	void Awake () {
		limbLookup = transform.GetComponentInParents<LimbLookup>();
	}

	void Start () {
		SetVisibility(defaultState);
	}

	void SetVisibility (DisplayState newState) {
		SetGameObjectVisibility(meleeWeaponNames, false);
		SetGameObjectVisibility(rangedWeaponNames, false);
		SetGameObjectVisibility(projectileNames, false);

		switch(newState){
			case DisplayState.MELEE:
				SetGameObjectVisibility(meleeWeaponNames, true);
				break;
			case DisplayState.RANGED:
				SetGameObjectVisibility(rangedWeaponNames, true);
				SetGameObjectVisibility(projectileNames, true);
				break;
			case DisplayState.RANGEDNOPROJECTILE:
				SetGameObjectVisibility(rangedWeaponNames, true);
				break;
		}
		state = newState;
	}

	void SetGameObjectVisibility(string[] objects, bool enabled){
		for(int i = 0; i < objects.Length; i++){
			// Each name must resolve to a limb through GetLimb. The lookup result is used
			// directly, with no check for a missing limb.
			limbLookup.GetLimb(objects[i]).gameObject.SetActive(enabled);
		}
	}
}
