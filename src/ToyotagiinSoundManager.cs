using UnityEngine;

/// <summary>
/// Each method plays one sound effect index on the shared SoundManager.
/// </summary>
public class ToyotagiinSoundManager : MonoBehaviour {
    public void OpenDoorSound()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(17);
    }

    public void GameOverSound()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE(4);
    }

    public void VictorySound()
    {
    }
}
