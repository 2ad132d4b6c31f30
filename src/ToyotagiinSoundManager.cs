/*
 * Gives parameterless methods that each play one sound effect through the shared SoundManager
 * singleton.
 */
using UnityEngine;

public class ToyotagiinSoundManager : MonoBehaviour {
    public void OpenDoorSound()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.OPEN_DOOR);
    }

    public void GameOverSound()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.GAME_OVER);
    }

    public void VictorySound()
    {
    }
}
