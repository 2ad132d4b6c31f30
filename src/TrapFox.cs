/*
 * Forwards the trap hook to the cherry scene manager, and End reports a loss to the stage finish
 * manager.
 */
using UnityEngine;

public class TrapFox : MonoBehaviour {

	public void Trap(){
		SingletonMonoBehaviour<MountainCherrySceneManager>.Instance.TrapFox ();
	}

	public void End () {
		SingletonMonoBehaviour<StageFinishManager>.Instance.Init (false);
	}
}
