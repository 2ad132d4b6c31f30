/*
 * Moves between scenes behind a full-screen fade. SceneMove stores the target in _sceneName and
 * fades _fadePanel's alpha from 0 to 1 in 0.2 s. That tween's finish callback loads the scene and
 * starts the fade back to 0 after a 0.5 s delay, and a last callback deactivates the panel. The
 * object survives scene loads, so these callbacks keep running in the new scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// シーン遷移を管理するクラス
public class SceneTransitionManager : SingletonMonoBehaviour<SceneTransitionManager>
{
	// 演出に使うパネル
	[SerializeField] private GameObject _fadePanel;

	// 次に読み込むシーン名
	private string _sceneName;

	// 最初に実行する処理
	private void Start () {
		// Keeps this object alive through LoadScene so the fade-in started in FinishSceneAndMove
		// can finish.
		DontDestroyOnLoad(gameObject);
	}

	// シーン移動させる時に呼ぶ関数
	// scene_name:移動先のシーン名
	public void SceneMove ( string scene_name ) {
		_sceneName = scene_name;
		FadeOutAnimation();
	}

	// フェードイン
	private void FadeInAnimation () {
		if ( _fadePanel != null ) {
			_fadePanel.GetComponent<uTools.TweenAlpha>().onFinished.RemoveAllListeners();
			_fadePanel.GetComponent<uTools.TweenAlpha>().from = 1.0f;
			_fadePanel.GetComponent<uTools.TweenAlpha>().to = 0.0f;
			_fadePanel.GetComponent<uTools.TweenAlpha>().duration = 0.2f;
			_fadePanel.GetComponent<uTools.TweenAlpha>().delay = 0.5f;
			_fadePanel.GetComponent<uTools.TweenAlpha>().enabled = true;
			_fadePanel.GetComponent<uTools.TweenAlpha>().onFinished.AddListener(FinishInScene);
			_fadePanel.GetComponent<uTools.TweenAlpha>().ResetToBeginning();
			_fadePanel.GetComponent<uTools.TweenAlpha>().Play( true );
		}							
	}

	// フェードインが終わっら
	void FinishInScene()
	{
		_fadePanel.GetComponent<uTools.TweenAlpha>().onFinished.RemoveAllListeners();
		_fadePanel.SetActive(false);
	}

	// フェードアウト
	private void FadeOutAnimation () {
		// Loading happens only in this tween's finish callback, so a scene change needs _fadePanel
		// assigned.
		if ( _fadePanel != null ) {
			// Clearing listeners first leaves one callback per tween; a leftover FinishInScene
			// would otherwise also fire at the end of this fade.
			_fadePanel.GetComponent<uTools.TweenAlpha>().onFinished.RemoveAllListeners();
			_fadePanel.SetActive(true);
			_fadePanel.GetComponent<uTools.TweenAlpha>().from = 0.0f;
			_fadePanel.GetComponent<uTools.TweenAlpha>().to = 1.0f;
			_fadePanel.GetComponent<uTools.TweenAlpha>().duration = 0.2f;
			_fadePanel.GetComponent<uTools.TweenAlpha>().delay = 0.0f;
			_fadePanel.GetComponent<uTools.TweenAlpha>().enabled = true;

			_fadePanel.GetComponent<uTools.TweenAlpha>().onFinished.AddListener(FinishSceneAndMove);
			_fadePanel.GetComponent<uTools.TweenAlpha>().ResetToBeginning();
			_fadePanel.GetComponent<uTools.TweenAlpha>().Play( true );
		}							
	}

	// フェードアウトが終わっら
	void FinishSceneAndMove()
	{
		_fadePanel.GetComponent<uTools.TweenAlpha>().onFinished.RemoveAllListeners();
		// LoadScene completes on the next frame, so the fade-in is set up before the new scene
		// appears.
		SceneManager.LoadScene(_sceneName);
		FadeInAnimation();
	}
}
