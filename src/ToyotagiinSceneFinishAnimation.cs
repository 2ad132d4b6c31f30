/*
 * Plays a finishing sequence on this object's Animator. StartCarInAnimation stores a pattern
 * number and plays the car-in clip, and Result later uses that number to choose one of four result
 * clips. FinishWin or FinishLose ends the sequence: it turns the finish collision object on,
 * destroys this object and tells StageFinishManager whether the stage was won.
 */
using UnityEngine;

public class ToyotagiinSceneFinishAnimation : MonoBehaviour {
    [SerializeField]
    private GameObject _finishCollsion;

    /// <summary>
    /// Stays -1 until StartCarInAnimation sets it; at -1, or at any value outside 0 to 3, Result
    /// plays no clip.
    /// </summary>
    private int _finishAnimationPattern = -1;

    public void StartCarInAnimation(int pattern)
    {
        _finishAnimationPattern = pattern;
        gameObject.GetComponent<Animator>().Play("carInAnimation");
    }

    public void Result()
    {
        switch (_finishAnimationPattern)
        {
            case 0:
                gameObject.GetComponent<Animator>().Play("toyotagiinWinAnimation");
                break;
            case 1:
                gameObject.GetComponent<Animator>().Play("OtyaOnlyLoseAnimation");
                break;
            case 2:
                gameObject.GetComponent<Animator>().Play("UtaOnlyLoseAnimation");
                break;
            case 3:
                gameObject.GetComponent<Animator>().Play("NoneLoseAnimation");
                break;
        }
    }

    public void FinishWin()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.VICTORY);
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE2((int)SoundManager.SE_ID.VICTORY_2);
        _finishCollsion.SetActive(true);
        // Unity destroys the object only after the current update, so the StageFinishManager call
        // below still runs.
        Destroy(gameObject);
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init(true);
    }

    public void FinishLose()
    {
        _finishCollsion.SetActive(true);
        Destroy(gameObject);
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init(false);
    }
}
