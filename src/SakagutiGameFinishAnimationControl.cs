using UnityEngine;

public class SakagutiGameFinishAnimationControl : MonoBehaviour {
    /// <summary>
    /// Animation-event hook: plays both victory sounds, then finishes the stage as a win.
    /// </summary>
    public void ClearAnimationFinish()
    {
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (13);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE2 (18);
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init(true);
    }

    public void GameOverAnimationFinish()
    {
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init(false);
    }

	/// <summary>
	/// Animation-event hook for the knockdown sound.
	/// </summary>
	public void KnockDownSound()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE (12);
	}
}
