/*
 * Drives the opening animation. BGMDotabata switches the background music, and
 * FinishTapSpeedInstantly sets the Animator speed to 100 so the rest of the clip plays almost at
 * once. Finish tells the scene manager that matches the active scene that the opening is over,
 * then destroys this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class yasumuraOpeningAnimation : MonoBehaviour {

    public void BGMDotabata()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.SOUND_ID.DOTABATA);
    }

    public void FinishTapSpeedInstantly()
    {
        gameObject.GetComponent<Animator>().speed = 100;
    }


    public void Finish()
    {
        if (SceneManager.GetActiveScene().name == SceneConstants.YASUMURA_SCENE_NAME)
        {
            SingletonMonoBehaviour<YasumuraSceneManager>.Instance.SetStartAnimationFinish(true);
        }
        if (SceneManager.GetActiveScene().name == SceneConstants.AKIRA_SCENE_NAME)
        {
            SingletonMonoBehaviour<AkiraSceneManager>.Instance.SetStartAnimationFinish(true);
        }

        Destroy(gameObject);
    }
}
