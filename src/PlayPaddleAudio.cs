using UnityEngine;

public class PlayPaddleAudio : MonoBehaviour {
	
	[SerializeField] AudioAsset[] paddleClips;

	[SerializeField] TSMRowState rowState;

	Transform _trans;

	Transform trans {
		get {
			if(_trans == null) {
				_trans = this.transform;//can't instantiate this as a reference when attached to a prefab used in a spaghetti machine state.
			}
			return _trans;
		}
	}
	
	public void DoPaddle() 
	{
		if(rowState.isActive) {
			AudioPlayer.Blast (paddleClips[Random.Range(0, paddleClips.Length)], trans.position);
		}
	}
}
