/*
 * Sound hooks for the cherry stage: the victory hook sets the scene's kamihubuki flag and plays
 * two victory effects, and the shutter hook plays one.
 */
using UnityEngine;

public class MountainCherrySound : MonoBehaviour
{
	public void VictorySound()
	{
		SingletonMonoBehaviour<MountainCherrySceneManager>.Instance.SetKamihubuki(true);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.VICTORY);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE2((int)SoundManager.SE_ID.VICTORY_2);
	}

	public void shutterSound()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SHATTER);
	}
}
