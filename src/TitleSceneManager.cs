using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Title screen: plays BOTIBOTI and scrolls the background at 0.1 UV units per second.
/// </summary>
public class TitleSceneManager : SingletonMonoBehaviour<TitleSceneManager>
{
	[SerializeField] private RawImage _backGround;

    float _time = 0;
	private bool _initialize = false;

    void Start()
    {
		SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.SOUND_ID.BOTIBOTI);
    }

	public void MoveStageSelect()
	{
		SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.STAGE_SELECT_SCENE_NAME);
	}
   
	void Update()
	{
		// Scales with Time.timeScale, so the scroll stops while time is paused.
		_time += Time.deltaTime * 0.1f;
		_backGround.uvRect = new Rect(new Vector2(0, -_time), new Vector2(1, 1));
    }
}
