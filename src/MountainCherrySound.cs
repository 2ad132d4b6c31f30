using UnityEngine;

public class MountainCherrySound : MonoBehaviour
{
	/// <summary>
	/// Called from an animation event; turns on the confetti effect and plays both victory sound
	/// channels together.
	/// </summary>
	public void VictorySound()
	{
		SingletonMonoBehaviour<MountainCherrySceneManager>.Instance.SetKamihubuki(true);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(13);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE2(18);
	}

	/// <summary>
	/// Animation-event hook that plays only the shutter effect.
	/// </summary>
	public void shutterSound()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(6);
	}
}
