/*
 * Ends the opening by notifying the scene manager and destroying this object, whether it ends on
 * its own or is skipped by a tap; another hook disables the _olChara Animator.
 */
using UnityEngine;

public class MountainCherryStartAnimation : MonoBehaviour {

	[SerializeField] private GameObject _olChara;

	public void EndAnimation()
	{
		SingletonMonoBehaviour<MountainCherrySceneManager>.Instance.OpeningAnimationEnd();

		Destroy(gameObject);
	}

	public void OLCharaStopAnimation()
	{
		_olChara.GetComponent<Animator>().enabled = false;
	}

	public void TapSkipOpening()
	{
        EndAnimation();	
	}


}
