/*
 * While any listed state is active, every hit becomes a kill with amount 200; otherwise the hit
 * passes through unchanged.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrcQTEHitModifier : HitModifier {
	
	[SerializeField] List<State> qteStates;
	
	public override HitData Modify(HitData data) {
		bool shouldKill = false;
		foreach(var state in qteStates) {
			shouldKill = shouldKill || state.isActive;
		}
		if(shouldKill) {
			data.amount = 200f;
			data.result = HitData.ResultType.KILLED;
		}
		return data;
	}
}
