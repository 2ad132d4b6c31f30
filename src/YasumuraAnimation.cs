/*
 * Finish turns off this object's Animator and reports the finished animation to the scene manager
 * that matches the active scene name. In any other scene it only turns off the Animator.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class YasumuraAnimation : MonoBehaviour {

    public void Finish()
    {
        gameObject.GetComponent<Animator>().enabled = false;

        if (SceneManager.GetActiveScene().name == SceneConstants.YASUMURA_SCENE_NAME)
        {
            SingletonMonoBehaviour<YasumuraSceneManager>.Instance.IncreaseAnimationFinish();
        }
        if (SceneManager.GetActiveScene().name == SceneConstants.AKIRA_SCENE_NAME)
        {
            SingletonMonoBehaviour<AkiraSceneManager>.Instance.IncreaseAnimationFinish();
        }
    }
}
