/*
 * A first tap completes the opening text at once. A later tap removes the opening, starts the game
 * and stops the sound effect.
 */
using UnityEngine;

public class InoueStartAnimation : MonoBehaviour {
    [SerializeField]
    private TextLikeTypeEffect _openingText;

	public void OpeningFinishTap()
	{
		if(_openingText._finishShow == false)
		{
			_openingText.NowShowFinish();
		}
		else
		{
			Destroy(gameObject);
			InstaInoueSceneManager.Instance.MainGameStart();
			SingletonMonoBehaviour<SoundManager>.Instance.StopSE();

		}
	}

}
