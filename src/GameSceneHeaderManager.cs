/*
 * Drives the in-game header UI: the pause menu, the sound toggle, an idle sleep-check panel, and a
 * three-step hint system unlocked by rewarded videos. Opening the menu or sleep panel sets
 * Time.timeScale to 0, and the close paths set it back to 1. Once _stageFinish is set, most header
 * panels hide the rectangle banner while open and show it again on close. Hints flow from
 * HintSelectPanelOpen, which loads the stage's grade through CheckHintState, to a HintN button.
 * That button shows an unlocked hint at once, or goes through HintButton and
 * VideoRewardHintCallBack, which saves a higher grade via SetHintState and fills the text via
 * StageHintList.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase.Messaging;
using System;

// ゲームシーンのヘッダを管理するクラス
// メニューパネル、睡眠禁止チェックパネル、ヒントとかを管理する
public class GameSceneHeaderManager : SingletonMonoBehaviour<GameSceneHeaderManager>
{
	[SerializeField] private GameObject _sleepModePanel;			// 睡眠禁止チェックパネル
	[SerializeField] private GameObject _menuPanel;					// メニューパネル
	[SerializeField] private GameObject _hintPanel;					// ヒントが出るパネル
	[SerializeField] private GameObject _hintSelectPanel;				// ヒントセレクトパネル
	[SerializeField] private GameObject _hintConfirmPanel;			// ヒント見るかどうか確認パネル
	[SerializeField] private GameObject _hintOKCancel;				// ヒント見るかどうい確認の中のオクケーキャンセルパネル
	[SerializeField] private GameObject _hint1;						// ヒント１ボタン
	[SerializeField] private GameObject _hint2;						// ヒント2ボタン
	[SerializeField] private GameObject _hint3;						// ヒント3ボタン
	[SerializeField] private GameObject _hintSpecial;					// 不公開ヒントボタン
	[SerializeField] private GameObject _hintPrepareCheck;			// ビデオ準備ちぇｋｐ
	[SerializeField] private GameObject _panels;						// パネル達全部を子にもつやつ
	[SerializeField] private Text _stateTitleText;					// ステージタイトル
	/// <summary>
	/// Highest hint number unlocked for the current stage, 0 when none. CheckHintState loads it
	/// from PlayerPrefs and a rewarded video raises it. Hint N opens without a video when N &lt;=
	/// this value.
	/// </summary>
	int _hintGrade = 0;												// ヒントの段階の管理用
	/// <summary>
	/// Hint number picked in the select panel. StageHintList chooses its text by it, and
	/// SetHintState stores it as the new grade.
	/// </summary>
	int _hintNo = 0;													// ヒントパネルで出すヒントNo
	[SerializeField] private Text _hint;								// ヒントパネルのヒント
	/// <summary>
	/// Sound setting saved by HintButton before it mutes for the video, so VideoRewardHintCallBack
	/// can put it back.
	/// </summary>
	bool _soundOnOffBackUp = true;									// サウンドのオンオフを保管
	[SerializeField] private GameObject _soundButton;					// サウンドボタンのオブジェクト
	[SerializeField] private GameObject _menuButton;					// メニューボタン
	/// <summary>
	/// Set only by SetToFinishObjectHintPanel. While true, closing header panels shows the
	/// rectangle banner, opening them hides it, and the special hint button stays hidden.
	/// </summary>
	bool _stageFinish = false;										// ステージが最後までいったか
	/// <summary>
	/// Seconds of unpaused play left before the sleep-check panel opens. Update resets it to 60 on
	/// each primary button press.
	/// </summary>
	float _waitShowCheckTime = 60.0f;

	// 睡眠禁止チェックパネルを表示する
	public void OpenSleepPanel()
	{
		_sleepModePanel.SetActive(true);
		// The banner is shown with the sleep panel whether or not the stage has finished.
		AdmobRectBanner.Instance.SetShow(true);
		// Freezes Update-driven play. Update keeps running, but the idle countdown stops: it uses
		// Time.deltaTime, which is zero while timeScale is 0.
		Time.timeScale = 0.0f;
	}

	// 睡眠禁止チェックパネルを非表示にする
	public void CloseSleepPanel()
	{
		_sleepModePanel.SetActive(false);
		// Restores the banner to its state outside panels: shown only on the finished-stage result
		// screen.
		AdmobRectBanner.Instance.SetShow(_stageFinish);
		Time.timeScale = 1.0f;
		AdmobInterstitial.Instance().ShowInterstitialWithFinishedCallback(null);
	}

	// パネル達をステージ終了画面の下に移す
	public void SetToStageFinish()
	{
		// Moves the header panels under the result screen object so they keep working there.
		_panels.transform.SetParent(StageFinishManager.Instance.transform);
		// SetParent keeps world scale by default, which rewrites the local scale for the new
		// parent. Resetting to (1,1,1) keeps the panels at their authored size.
		_panels.transform.localScale = new Vector3(1, 1, 1);
	}

	public void SetStageTitle(string title)
	{
		_stateTitleText.text = title;
	}

	// サウンドボタンがおされたら
	public void SoundButton()
	{
		// サウンドがオンだったら
		if (!_soundButton.transform.GetChild(0).gameObject.activeSelf)
		{
			// Child 0 of the sound button is the sound-off mark: active means muted. The toggle
			// flips the sound setting and the mark together.
			SoundManager.Instance.SetSoundOnOff(false);
			_soundButton.transform.GetChild(0).gameObject.SetActive(true);
		}
		// サウンドがオフだったら
		else
		{
			SoundManager.Instance.SetSoundOnOff(true);
			_soundButton.transform.GetChild(0).gameObject.SetActive(false);
		}
	}

	// ステージのゲームは終了して、結果画面になってたらtrueにして呼ぶ
	public void SetToFinishObjectHintPanel()
	{
		_stageFinish = true;
	}

	// 最初にする処理
	void Start ()
	{
		// Syncs the off mark with the current sound setting so the button matches on scene load.
		if( SoundManager.Instance.GetSoundOnOff() ){
			_soundButton.transform.GetChild(0).gameObject.SetActive(false);
		}else{
			_soundButton.transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	public void MenuPanelOpen()
	{
		// Child 0 of the menu button is shown while the menu is open. MenuPanelClose,
		// HintConfirmCancel and HintButton hide it again.
		_menuButton.transform.GetChild(0).gameObject.SetActive(true);
		_menuPanel.SetActive(true);
		SoundManager.Instance.PlaySE ((int)SoundManager.SE_ID.ENTER);
		// After the stage ends, the banner is hidden while the menu is open; MenuPanelClose shows
		// it again.
		if(_stageFinish){AdmobRectBanner.Instance.SetShow(false);}
		Time.timeScale = 0.0f;
	}

	// ポーズメニューを閉じた時の処理
	public void MenuPanelClose()
	{
		_menuButton.transform.GetChild(0).gameObject.SetActive(false);
		_menuPanel.SetActive(false);
		SoundManager.Instance.PlaySE ((int)SoundManager.SE_ID.ENTER);
		if(_stageFinish){AdmobRectBanner.Instance.SetShow(true);}
		Time.timeScale = 1.0f;
	}

	// ポーズメニュー内のヒントボタンを押したら
	public void HintSelectPanelOpen()
	{		
		// Must run before the panels show, so that hint 2, hint 3 and the special button match
		// this stage's saved grade. It also refreshes _hintGrade, which the HintN methods and
		// Update read.
		CheckHintState ();
		_hintConfirmPanel.SetActive (true);
		_hintSelectPanel.SetActive (true);
		_menuPanel.SetActive (false);
	}

	public void HintSelectPanelClose()
	{
		// Resumes play paused by MenuPanelOpen, since the menu panel was already hidden when the
		// select panel opened.
		Time.timeScale = 1.0f;
		_hintConfirmPanel.SetActive (false);
		_hintSelectPanel.SetActive (false);
		if(_stageFinish){AdmobRectBanner.Instance.SetShow(true);}
	}

	// ヒントセレクトパネルから見たいヒント番号を選択する
	public void Hint1(){
		_hintNo = 1;
		// An unlocked hint opens at once; a locked one goes to a video. Example: with a saved
		// grade of 1, Hint1 shows its text directly. Hint2 sets _hintNo to 2, finds 2 > 1 and
		// calls HintButton.
		if (_hintNo <= _hintGrade) {
			StageHintList ();
			_hintPanel.SetActive (true);
			_hintSelectPanel.SetActive (false);
		} else {
			HintButton ();
		}
	}

	public void Hint2(){
		_hintNo = 2;
		if (_hintNo <= _hintGrade) {
			StageHintList ();
			_hintPanel.SetActive (true);
			_hintSelectPanel.SetActive (false);
		} else {
			HintButton ();
		}
	}

	public void Hint3(){
		_hintNo = 3;
		if (_hintNo <= _hintGrade) {
			StageHintList ();
			_hintPanel.SetActive (true);
			_hintSelectPanel.SetActive (false);
		} else {
			HintButton ();
		}
	}

	// 特別なヒント番号を選択したら
	public void HintSpecial(){
		// Shares number 3 with Hint3, so the reward path treats it as the third grade. It always
		// goes to a video, even when already unlocked. In InstaInoue version 2 the callback then
		// hides the hint panel and calls SetMutekiMode.
		_hintNo = 3;
		_hintSelectPanel.SetActive (false);
		HintButton ();
	}

	// ヒント見ますか確認パネルを表示する
	public void HintConfirmPanelOpen()
	{
		_hintConfirmPanel.SetActive(true);
		_menuPanel.SetActive(false);
		if(_stageFinish){AdmobRectBanner.Instance.SetShow(false);}
	}

	// ヒント見るのキャンセルボタンを押したら
	public void HintConfirmCancel()
	{
		_hintConfirmPanel.SetActive(false);
		_menuButton.transform.GetChild(0).gameObject.SetActive(false);
		if(_stageFinish){AdmobRectBanner.Instance.SetShow(true);}
		// Resumes play paused by MenuPanelOpen and clears every hint panel, returning straight to
		// the game.
		Time.timeScale = 1.0f;
		SoundManager.Instance.PlaySE ((int)SoundManager.SE_ID.ENTER);
		_hintConfirmPanel.SetActive(false);
		_hintSelectPanel.SetActive(false);
		_hintOKCancel.SetActive(false);
	}

	// ヒントを見るボタンが押されたら
	public void HintButton()
	{
		// The setting must be read before muting, or the callback would restore sound as off.
		_soundOnOffBackUp = SoundManager.Instance.GetSoundOnOff();
		SoundManager.Instance.SetSoundOnOff(false);
		GetComponent<AdStirVideoHelper>().ShowVideoWithCallback(VideoRewardHintCallBack);
		SoundManager.Instance.PlaySE ((int)SoundManager.SE_ID.ENTER);
		_menuButton.transform.GetChild(0).gameObject.SetActive(false);
		_hintConfirmPanel.SetActive(false);
		_hintSelectPanel.SetActive(false);
		_hintOKCancel.SetActive(false);
	}

	// ビデオを見たようちゃんと報酬獲得してたら呼び出される
	public void VideoRewardHintCallBack( bool rewardflag)
	{
		// Puts back the sound setting saved in HintButton.
		if (_soundOnOffBackUp) {
			SoundManager.Instance.SetSoundOnOff (true);
		} else {
			SoundManager.Instance.SetSoundOnOff (false);
		}

		// MenuPanelClose sets the time scale to 1 and shows the banner on the result screen. The
		// reward branch below therefore pauses again and hides the banner again.
		MenuPanelClose();

		if (rewardflag) {
			Time.timeScale = 0.0f;
			// プレイヤープラフｓにヒントの段階を保存する
			if (_hintGrade < _hintNo) {
				// Only a higher hint raises and saves the grade, so viewing hint 1 after unlocking
				// 3 never lowers it. Example: grade 1 and _hintNo 2 make the grade 2, and
				// SetHintState writes 2 to this stage's key.
				_hintGrade = _hintNo;
				SetHintState ();
			}
			StageHintList ();
			_hintPanel.SetActive(true);
			if (_hintNo == 3 && InstaInoueSceneManager._sceneVersion == 2) {
				if (SceneManager.GetActiveScene ().name == SceneConstants.INSTA_INOUE_SCENE_NAME) {
					//タイムオーバーになって間違えて帰ってくるというバグ防止
					_hintPanel.SetActive(false);
					InstaInoueSceneManager.Instance.SetMutekiMode ();
				}
			}
			if(_stageFinish){AdmobRectBanner.Instance.SetShow(false);}
		}else{
			// Without a reward nothing is unlocked; HintClose resumes play and clears every hint
			// panel.
			HintClose ();
		}
	}

	// ヒントを閉じるボタンが押されたら
	public void HintClose()
	{
		Time.timeScale = 1.0f;
		_hintPanel.SetActive(false);
		if(_stageFinish){AdmobRectBanner.Instance.SetShow(true);}
		SoundManager.Instance.PlaySE ((int)SoundManager.SE_ID.ENTER);
		_hintConfirmPanel.SetActive(false);
		_hintSelectPanel.SetActive(false);
		_hintOKCancel.SetActive(false);
	}

	// リトライボタンをおした時の処理
	public void RetryButton()
	{
		// Time.timeScale is global and survives scene loads, so it is reset to 1 before leaving,
		// or the next scene would start paused.
		Time.timeScale = 1.0f;
		SoundManager.Instance.PlaySE ((int)SoundManager.SE_ID.ENTER);
		AdmobRectBanner.Instance.SetShow(false);
		// Reloads the current scene by its own name through the fade transition.
		SceneTransitionManager.Instance.SceneMove(SceneManager.GetActiveScene().name);
	}

	// ステージセレクトシーンに戻るボタンを押した時の処理
	public void StageSelectButton()
	{
		// Same reset as RetryButton, since the menu may have left the time scale at 0.
		Time.timeScale = 1.0f;
		SoundManager.Instance.PlaySE ((int)SoundManager.SE_ID.ENTER);
		AdmobRectBanner.Instance.SetShow(false);
		SceneTransitionManager.Instance.SceneMove(SceneConstants.STAGE_SELECT_SCENE_NAME);
	}
	// 今どの段階までヒントが見れるようになっているかチェックする
	public void CheckHintState()
	{
		// ここから山塩１
		if (SceneManager.GetActiveScene ().name == SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME && MountainCherrySceneManager._stageNo == 1) {
			// Each block matches one stage by active scene name, plus a stage number or version
			// where one scene serves several stages. It reads that stage's own key, defaulting to
			// 0. If no block matches, _hintGrade and button visibility keep their previous values.
			_hintGrade = PlayerPrefs.GetInt ("yamasio1", 0);
			if (_hintGrade < 1) {
				// Hint 2 shows from grade 1 and hint 3 from grade 2, so each hint appears only
				// after the one before it is unlocked.
				_hint2.SetActive (false);
			} else {
				_hint2.SetActive (true);
			}
			// This stage offers two hints, so hint 3 stays hidden at any grade.
			_hint3.SetActive (false);
		}
		// ここまで山塩１

		// ここから山塩2
		if (SceneManager.GetActiveScene ().name == SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME2) {
			_hintGrade = PlayerPrefs.GetInt ("yamasio2", 0);
			if (_hintGrade < 1) {
				_hint2.SetActive (false);
			} else {
				_hint2.SetActive (true);
			}
			if (_hintGrade < 2) {
				_hint3.SetActive (false);
			} else {
				_hint3.SetActive (true);
			}
		}
		// ここまで山塩2

		// ここから亜佳a
		if (SceneManager.GetActiveScene ().name == SceneConstants.ASKA_SCENE_NAME) {
			_hintGrade = PlayerPrefs.GetInt ("aska", 0);
			if (_hintGrade < 1) {
				_hint2.SetActive (false);
			} else {
				_hint2.SetActive (true);
			}
			if (_hintGrade < 2) {
				_hint3.SetActive (false);
			} else {
				_hint3.SetActive (true);
			}
		}
		// ここまで亜佳a

		// ここから豊田海人
		if (SceneManager.GetActiveScene ().name == SceneConstants.TOYOTAGIIN_NAME) {
			_hintGrade = PlayerPrefs.GetInt ("toyota", 0);
			if (_hintGrade < 1) {
				_hint2.SetActive (false);
			} else {
				_hint2.SetActive (true);
			}
			if (_hintGrade < 2) {
				_hint3.SetActive (false);
			} else {
				_hint3.SetActive (true);
			}
		}
		// ここまで豊田海人

		// ここから坂口
		if (SceneManager.GetActiveScene ().name == SceneConstants.SAKAGUTI_SCENE_NAME) {
			_hintGrade = PlayerPrefs.GetInt ("sakaguti", 0);
			if (_hintGrade < 1) {
				_hint2.SetActive (false);
			} else {
				_hint2.SetActive (true);
			}
			if (_hintGrade < 2) {
				_hint3.SetActive (false);
			} else {
				_hint3.SetActive (true);
			}
		}
		// ここまで坂口

		// ここから演出敬
		if (SceneManager.GetActiveScene ().name == SceneConstants.INSTA_INOUE_SCENE_NAME) {
			// Version 1 of this scene offers one hint. Version 2 uses the special button as its
			// third step: it shows from grade 2 but not after the stage has finished, and the
			// normal hint 3 stays hidden.
			if(InstaInoueSceneManager._sceneVersion == 1){
				_hintGrade = PlayerPrefs.GetInt ("inoue1", 0);
				_hint2.SetActive (false);
				_hint3.SetActive (false);
			}else{
				_hintGrade = PlayerPrefs.GetInt ("inoue2", 0);
				if (_hintGrade < 1) {
					_hint2.SetActive (false);
				} else {
					_hint2.SetActive (true);
				}
				if (_hintGrade < 2) {
					_hintSpecial.SetActive (false);
				} else {
					_hintSpecial.SetActive (true);
				}
				if (_stageFinish) {
					_hintSpecial.SetActive (false);
				}
				_hint3.SetActive (false);
			}
		}
		// ここまで演出敬

		// ここから松井
		if (SceneManager.GetActiveScene ().name == SceneConstants.MATUI_SCENE_NAME) {
			_hintGrade = PlayerPrefs.GetInt ("matui", 0);
			if (_hintGrade < 1) {
				_hint2.SetActive (false);
			} else {
				_hint2.SetActive (true);
			}
			if (_hintGrade < 2) {
				_hint3.SetActive (false);
			} else {
				_hint3.SetActive (true);
			}
		}
		// ここまで松井

		//ここから安村
		if (SceneManager.GetActiveScene ().name == SceneConstants.YASUMURA_SCENE_NAME) {
			// This stage offers only hint 1, whatever grade is saved.
			_hintGrade = PlayerPrefs.GetInt ("yasumura", 0);
			_hint2.SetActive (false);
			_hint3.SetActive (false);
		}
		//ここまで安村

		//ここからアキラ100%
		if (SceneManager.GetActiveScene ().name == SceneConstants.AKIRA_SCENE_NAME) {
			_hintGrade = PlayerPrefs.GetInt ("akira", 0);
			if (_hintGrade < 1) {
				_hint2.SetActive (false);
			} else {
				_hint2.SetActive (true);
			}
			if (_hintGrade < 2) {
				_hint3.SetActive (false);
			} else {
				_hint3.SetActive (true);
			}
		}
		// ここまでアキラ100%
	}

	// 見たヒントをプレイヤープラフｓに記録しておく
	public void SetHintState()
	{
		// ここから山塩
		if (SceneManager.GetActiveScene ().name == SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME && MountainCherrySceneManager._stageNo == 1) {
			// Writes _hintNo rather than _hintGrade. The caller in VideoRewardHintCallBack copies
			// _hintNo into _hintGrade just before, so both hold the same value. Keys match those
			// read in CheckHintState.
			PlayerPrefs.SetInt ("yamasio1", _hintNo);
		}
		// ここまで山塩

		// ここから山塩2
		if (SceneManager.GetActiveScene ().name == SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME2) {
			PlayerPrefs.SetInt ("yamasio2", _hintNo);
		}
		// ここまで山塩2

		// ここから亜佳a
		if (SceneManager.GetActiveScene ().name == SceneConstants.ASKA_SCENE_NAME) {
			PlayerPrefs.SetInt ("aska", _hintNo);
		}
		// ここまで亜佳a

		// ここから豊田海人
		if (SceneManager.GetActiveScene ().name == SceneConstants.TOYOTAGIIN_NAME) {
			PlayerPrefs.SetInt ("toyota", _hintNo);
		}
		// ここまで豊田海人

		// ここから坂口
		if (SceneManager.GetActiveScene ().name == SceneConstants.SAKAGUTI_SCENE_NAME) {
			PlayerPrefs.SetInt ("sakaguti", _hintNo);
		}
		// ここまで坂口

		// ここから演出敬
		if (SceneManager.GetActiveScene ().name == SceneConstants.INSTA_INOUE_SCENE_NAME) {
			if(InstaInoueSceneManager._sceneVersion == 1){
				PlayerPrefs.SetInt ("inoue1", _hintNo);
			}else{
				PlayerPrefs.SetInt ("inoue2", _hintNo);
			}
		}
		// ここまで演出敬

		// ここから松井
		if (SceneManager.GetActiveScene ().name == SceneConstants.MATUI_SCENE_NAME) {
			PlayerPrefs.SetInt ("matui", _hintNo);
		}
		// ここまで松井

		//ここから安村
		if (SceneManager.GetActiveScene ().name == SceneConstants.YASUMURA_SCENE_NAME) {
			PlayerPrefs.SetInt ("yasumura", _hintNo);
		}
		//ここまで安村 

		//ここからアキラ100%
		if (SceneManager.GetActiveScene ().name == SceneConstants.AKIRA_SCENE_NAME) {
			PlayerPrefs.SetInt ("akira", _hintNo);
		}
		// ここまでアキラ100%

		PlayerPrefs.Save();
	}

	// ヒントパネルで見られるヒントをステージとヒントのグレード毎に分ける
	public void StageHintList()
	{
		// ここから山塩１
		if (SceneManager.GetActiveScene ().name == SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME && MountainCherrySceneManager._stageNo == 1) {
			// Sets the text for the current stage and _hintNo. A number a stage has no text for
			// leaves the previous text in place.
			if (_hintNo == 1) {
				_hint.text = "ヒント１\n外から見えない位置に\n乗れれば問題ないぞ！\n\n";
			}
			if (_hintNo == 2) {
				_hint.text = "ヒント２\n後部座席より後ろをタップすると...\n\n";
			}
			if (_hintNo == 3) {
				// Hint 3 text is empty here, in line with CheckHintState hiding hint 3 for this
				// stage.
				_hint.text = String.Empty;
			}

		}
		// ここまで山塩１

		// ここから山塩2
		if (SceneManager.GetActiveScene ().name == SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME2) {
			if (_hintNo == 1) {
				_hint.text = "ヒント１\n全体をくまなく\n見てみよう\n\n";
			}
			if (_hintNo == 2) {
				_hint.text = "ヒント２\n二人とも顔を隠せればばれないな!\n\n";
			}
			if (_hintNo == 3) {
				_hint.text = "ヒント３\nチベットスナギツネ...\n\n";
			}
		}
		// ここまで山塩2

		// ここから亜佳a
		if (SceneManager.GetActiveScene ().name == SceneConstants.ASKA_SCENE_NAME) {
			if (_hintNo == 1) {
				_hint.text = "ヒント１\nゴミ箱を調べてみよう\n\n";
			}
			if (_hintNo == 2) {
				_hint.text = "ヒント２\n壁を調べてみよう\n\n";
			}
			if (_hintNo == 3) {
				_hint.text = "ヒント３\n壁を壊すことは\nできないだろうか?\n\n";
			}
		}
		// ここまで亜佳a

		// ここから豊田海人
		if (SceneManager.GetActiveScene ().name == SceneConstants.TOYOTAGIIN_NAME) {
			if (_hintNo == 1) {
				_hint.text = "ヒント１\nお茶は気づきやすいところに\n置いておこう\n";
			}
			if (_hintNo == 2) {
				_hint.text = "ヒント２\n車内は綺麗にしておこう...\n\n";
			}
			if (_hintNo == 3) {
				_hint.text = "ヒント３\n眠らせる為の\n音楽といえばもちろん\n\n";
			}
		}
		// ここまで豊田海人

		// ここから坂口
		if (SceneManager.GetActiveScene ().name == SceneConstants.SAKAGUTI_SCENE_NAME) {
			if (_hintNo == 1) {
				_hint.text = "ヒント１\n相手の攻撃に合わせて防御すると\nダメージを軽減できるぞ\n\n";
			}
			if (_hintNo == 2) {
				_hint.text = "ヒント２\n相手が元気な状態の時は\n必殺技がきかないぞ\n\n";
			}
			if (_hintNo == 3) {
				_hint.text = "ヒント３\n相手が極限まで弱った時に\n必殺技を使おう\n\n";
			}
		}
		// ここまで坂口

		// ここから演出敬
		if (SceneManager.GetActiveScene ().name == SceneConstants.INSTA_INOUE_SCENE_NAME) {
			if(InstaInoueSceneManager._sceneVersion == 1){
				if (_hintNo == 1) {
					_hint.text = "ヒント１\n安全第一!!\n\n";
				}
			}else{
				if (_hintNo == 1) {
					_hint.text = "ヒント１\n残り２００mになると...\n\n";
				}
				if (_hintNo == 2) {
					_hint.text = "ヒント２\n大群はタップで追い払おう!\n\n";
				}
			}
		}
		// ここまで演出敬

		// ここから松井
		if (SceneManager.GetActiveScene ().name == SceneConstants.MATUI_SCENE_NAME) {
			if (_hintNo == 1) {
				_hint.text = "ヒント１\n夫は番犬代わりに\nチベットスナギツネを飼っているぞ！\n\n";
			}
			if (_hintNo == 2) {
				_hint.text = "ヒント２\nいつも見つかりたくないものは\nゴミ箱の裏に隠す修正があるみたいだ・・・\n\n";
			}
			if (_hintNo == 3) {
				_hint.text = "ヒント３\n掃除を続けていれば\n何かが出てくる・・・？\n\n";
			}
		}
		// ここまで松井

		// ここから安村
		if (SceneManager.GetActiveScene ().name == SceneConstants.YASUMURA_SCENE_NAME) {
			if (_hintNo == 1) {
				_hint.text = "ヒント１\n五回目を超えると週刊君がふえるぞ！\n\n";
			}
		}
		// ここまで安村

		// ここからAkira100%
		if (SceneManager.GetActiveScene ().name == SceneConstants.AKIRA_SCENE_NAME) {
			if (_hintNo == 1) {
				_hint.text = "ヒント１\n五回目を超えると週刊君がふえるぞ！\n\n";
			}
			if (_hintNo == 2) {
				_hint.text = "ヒント２\n最後の一回は動いてる奴に注目!\n\n";
			}
			if (_hintNo == 3)
			{
				_hint.text = "ヒント3\n彼女を指ではね飛ばして回避しろ！\n\n";
			}
		}
		// ここまでAkira100%
	}

	// 睡眠禁止チェックパネルをだす用の処理
	void Update()
	{
		// A press restarts the 60-second idle countdown.
		if (Input.GetMouseButtonDown (0)) {
			_waitShowCheckTime = 60f;
		}

		// Time.deltaTime is scaled, so the countdown stops while a panel holds timeScale at 0.
		// Example: 60 s of unpaused play with no press opens the sleep panel.
		_waitShowCheckTime -= Time.deltaTime;

		if (_waitShowCheckTime < 0f) {
			// Reset before opening, so the next check again waits a full 60 s of unpaused play
			// after the panel closes.
			_waitShowCheckTime = 60f;
			OpenSleepPanel ();
		}
			
		// ビデオ広告が準備出来ているかどうか
		if (this.gameObject.GetComponent<AdStirVideoHelper>()._prepareOK) {
			_hintPrepareCheck.SetActive (false);
			_hint1.GetComponent<Button> ().enabled = true;
			_hint2.GetComponent<Button> ().enabled = true;
			_hint3.GetComponent<Button> ().enabled = true;
			_hintSpecial.GetComponent<Button> ().enabled = true;
			// Image color multiplies the sprite: white shows it unchanged and 0.5 grey dims it.
			_hint1.GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			_hint2.GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			_hint3.GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			_hintSpecial.GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
		} else {
			_hintPrepareCheck.SetActive (true);
			_hint1.GetComponent<Button> ().enabled = false;
			_hint2.GetComponent<Button> ().enabled = false;
			_hint3.GetComponent<Button> ().enabled = false;
			_hintSpecial.GetComponent<Button> ().enabled = false;
			_hint1.GetComponent<Image>().color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			_hint2.GetComponent<Image>().color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			_hint3.GetComponent<Image>().color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			_hintSpecial.GetComponent<Image>().color = new Color (0.5f, 0.5f, 0.5f, 1.0f);
			// Unlocked hints need no video, so their buttons stay usable without one. Example:
			// grade 2 re-enables hint 1 and hint 2, while hint 3 and the special button stay grey.
			if (_hintGrade >= 1) {
				_hint1.GetComponent<Button> ().enabled = true;
				_hint1.GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (_hintGrade >= 2) {
				_hint2.GetComponent<Button> ().enabled = true;
				_hint2.GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
			if (_hintGrade >= 3) {
				_hint3.GetComponent<Button> ().enabled = true;
				_hint3.GetComponent<Image>().color = new Color (1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}
}
