/*
 * Hooks for the end of the grappling stage: the clear hook plays two victory sounds and reports a
 * win, the game-over hook reports a loss, and a third plays the knockdown sound.
 */
using UnityEngine;

public class SakagutiGameFinishAnimationControl : MonoBehaviour {
    public void ClearAnimationFinish()
    {
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE ((int)SoundManager.SE_ID.VICTORY);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE2 ((int)SoundManager.SE_ID.VICTORY_2);
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init(true);
    }

    public void GameOverAnimationFinish()
    {
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init(false);
    }

	public void KnockDownSound()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE ((int)SoundManager.SE_ID.KNOCK_DOWN);
	}
}
