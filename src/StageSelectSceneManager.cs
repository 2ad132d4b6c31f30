/*
 * Builds the stage select screen. Start plays the BGM, syncs the sound toggle, unlocks stage
 * buttons from saved clear progress, shows per-stage clear marks and scrolls the content row to
 * the last chosen stage. The row is laid out in pages 900 units wide, and LeftButton, RightButton
 * and Update all derive the current page from the content's x position, so they must agree on that
 * width. Stage buttons check the unlock list built in Start before loading a scene, and store
 * their index in a static field that survives scene changes. Update also scrolls the background
 * and opens a pausing sleep panel after 60 seconds without a mouse press.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageSelectSceneManager : MonoBehaviour
{
    /// <summary>
    /// Shown and moved into the scrolling content in Start once clearCount reaches 10.
    /// </summary>
    [SerializeField] private GameObject _toBeContinuePanel;
	/// <summary>
	/// Opened by the idle timer in Update; while it is open the game is paused.
	/// </summary>
	[SerializeField] private GameObject _sleepModePanel;
	[SerializeField] public RectTransform panelRectTransform;
	

	/// <summary>
	/// Its uvRect offset is advanced every frame in Update to make the background drift.
	/// </summary>
	[SerializeField] private RawImage _backGround;
	[SerializeField] private GameObject _recommendPanel;
    /// <summary>
    /// Accumulated background scroll amount, in UV units.
    /// </summary>
    float _time = 0;

    /// <summary>
	/// ボタンのクリックをカウントする変数
	/// </summary>
	public static int _buttonCountInterstitial = 0;
    /// <summary>
    /// 選択してるステージの数を格納してる変数
    /// </summary>
    public static int _stageSelectNo = 0;

    /// <summary>
	/// ステージIDを格納する配列
	/// </summary>
	[SerializeField] List<GameObject> _StageList;

    //////////////////////注意書き表示対応/////////////////////////////////
    [SerializeField] private GameObject _descriptionPopup;
    [SerializeField] private Text _descriptionText;
    //////////////////////注意書き表示対応/////////////////////////////////

    int _stageMoveCount = 0;
	/// <summary>
	/// Holds the stage buttons in a horizontal row; its local x is the scroll position, 0 for the
	/// first page and -900 for each page after that.
	/// </summary>
	[SerializeField] public GameObject _contentsObject;
	[SerializeField] public GameObject _leftButton;
	[SerializeField] public GameObject _rightButton;
	[SerializeField] private GameObject _soundButton;

    /// <summary>
    /// Seconds left before the sleep panel opens; reset to 60 on each mouse press and after the
    /// panel opens.
    /// </summary>
    private float _waitShowCheckTime = 60f;
    /// <summary>
    /// One entry per item of _StageList, in the same order: 1 when the stage can be entered, 0 when
    /// locked. It is filled once in Start, so the stage buttons depend on Start having run.
    /// </summary>
    List<int> _stageAbleList = new List<int>();  // 解放ステージ管理リスト
								   
    public void CountInterStitial()
    {
    }

	/// <summary>
	/// Setting timeScale to 0 also makes Time.deltaTime 0, which halts the idle timer and the
	/// background drift until CloseSleepPanel restores it.
	/// </summary>
	public void OpenSleepPanel()
	{
        _sleepModePanel.SetActive(true);
        SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(true);

        // ポーズ処理
		Time.timeScale = 0;
	}

	/// <summary>
	/// Undoes OpenSleepPanel: it hides the panel and banner and sets timeScale back to 1 before
	/// requesting the interstitial.
	/// </summary>
	public void CloseSleepPanel()
    {
        _sleepModePanel.SetActive(false);
        SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(false);
        Time.timeScale = 1;
        AdmobInterstitial.Instance().ShowInterstitialWithFinishedCallback(null);
    }
/// <summary>
/// BGMのオンオフボタン
/// </summary>
	public void SoundButton()
	{

		
		CountInterStitial();
		// Child 0 of the sound button is the muted mark, and inactive means sound is on. This
		// branch turns sound off and shows the mark; the else branch does the reverse.
		if (!_soundButton.transform.GetChild(0).gameObject.activeSelf)
		{
			SingletonMonoBehaviour<SoundManager>.Instance.SetSoundOnOff(false);
			_soundButton.transform.GetChild(0).gameObject.SetActive(true);
        }
		else
		{
			SingletonMonoBehaviour<SoundManager>.Instance.SetSoundOnOff(true);
			_soundButton.transform.GetChild(0).gameObject.SetActive(false);
		}
	}

		void Start()
    {
		SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.SOUND_ID.HANNINNHA);
		// Brings the muted mark in line with the saved sound setting before the player can tap it.
		if (SingletonMonoBehaviour<SoundManager>.Instance.GetSoundOnOff())
		{
			_soundButton.transform.GetChild(0).gameObject.SetActive(false);
        }
		else
		{
			_soundButton.transform.GetChild(0).gameObject.SetActive(true);
		}
        // 変数を設定したらステージ選択のレイトトランスフォームを初期化する
        panelRectTransform.anchorMin = new Vector2(1.0f, 1.0f);
		// Anchors and pivot are all set to the top-right corner of the parent.
		panelRectTransform.anchorMax = new Vector2(1.0f, 1.0f);
		panelRectTransform.pivot = new Vector2(1.0f, 1.0f);
		// Saved number of cleared stages, 2 when nothing is saved yet; it is compared against each
		// button's index below.
		int clearCount = PlayerPrefs.GetInt(SceneConstants.CLEAR_COUNT, 2);

        // ステージ解放処理
        int stageListCount = 0;
		foreach (GameObject selectStage in _StageList)
		{
			// Index i is unlocked when i <= clearCount. Example: clearCount 4 unlocks indices 0 to
			// 4 and the default of 2 unlocks 0 to 2. Indices 0 to 2 are unlocked even with a saved
			// count of 0, through the next branch.
			if (stageListCount <= clearCount)
			{
                // ステージボタンを解放出来る時はグラフィックを白くしてボタンをアクティブ
                selectStage.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                selectStage.GetComponent<Image>().material = null;
				// リストに解放フラグを追加
				_stageAbleList.Add(1);
			}
            else if(stageListCount < 3)
            {
                // JIRA MNCLT-712 : 最初の3ステージは必ず解放するように修正
                selectStage.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
                selectStage.GetComponent<Image>().material = null;
                // リストに解放フラグを追加
                _stageAbleList.Add(1);
            }
            else
			{
				// ステージボタンを解放出来ない時は子オブジェクトを非表示
				_stageAbleList.Add(0);
				// Locked buttons keep their image color and material and only lose child 0.
				selectStage.transform.GetChild(0).gameObject.SetActive(false);
			}

			stageListCount++;
		}

		int stageIndex = 0;
		// Second pass over the same list. For indices 0 to 9, child 0 is shown again when that
		// stage's saved clear flag is at least 1, even if the first pass hid it for a locked
		// stage. Entries from index 10 on keep what the first pass set.
		foreach (GameObject selectStage in _StageList)
		{
			switch (stageIndex)
			{
				// JIRA関連：MNCLT-427
				case 0:
					if (PlayerPrefs.GetInt(SceneConstants.YAMASIO_CLEAR_FLAG, 0) >= 1)
					{
						selectStage.transform.GetChild(0).gameObject.SetActive(true);
					}
					break;
				// JIRA関連：MNCLT-428
				case 1:
					if (PlayerPrefs.GetInt(SceneConstants.INOUE_CLEAR_FLAG, 0) >= 1)
					{
						selectStage.transform.GetChild(0).gameObject.SetActive(true);
					}
					break;
				// JIRA関連：MNCLT-429
				case 2:
					if (PlayerPrefs.GetInt(SceneConstants.MATUI_CLEAR_FLAG, 0) >= 1)
					{
						selectStage.transform.GetChild(0).gameObject.SetActive(true);
					}
                    break;

				// JIRA関連：MNCLT-431
				case 3:
					if (PlayerPrefs.GetInt(SceneConstants.YASUMURA_CLEAR_FLAG, 0) >= 1)
					{
						selectStage.transform.GetChild(0).gameObject.SetActive(true);
					}
                    break;

				// JIRA関連：MNCLT-437
				case 4:
					if (PlayerPrefs.GetInt(SceneConstants.SAKAGUTI_CLEAR_FLAG, 0) >= 1)
					{
						selectStage.transform.GetChild(0).gameObject.SetActive(true);
					}
                    break;

				// JIRA関連：MNCLT-432
				case 5:
					if (PlayerPrefs.GetInt(SceneConstants.YAMASIO2_CLEAR_FLAG, 0) >= 1)
					{
						selectStage.transform.GetChild(0).gameObject.SetActive(true);
					}
					break;

				// JIRA関連：MNCLT-434
				case 6:
					if (PlayerPrefs.GetInt(SceneConstants.TOYODA_CLEAR_FLAG, 0) >= 1)
					{
						selectStage.transform.GetChild(0).gameObject.SetActive(true);
					}
					break;

				// JIRA関連：MNCLT-430
				case 7:
					if (PlayerPrefs.GetInt(SceneConstants.AKIRA_CLEAR_FLAG, 0) >= 1)
					{
						selectStage.transform.GetChild(0).gameObject.SetActive(true);
					}
					break;

				// JIRA関連：MNCLT-435
				case 8:
					if (PlayerPrefs.GetInt(SceneConstants.INOUE2_CLEAR_FLAG, 0) >= 1)
					{
						selectStage.transform.GetChild(0).gameObject.SetActive(true);
					}
					break;

				// JIRA関連：MNCLT-436
				case 9:
					if (PlayerPrefs.GetInt(SceneConstants.ASKA_CLEAR_FLAG, 0) >= 1)
					{
						selectStage.transform.GetChild(0).gameObject.SetActive(true);
					}
					break;
			}

			stageIndex++;
		}
		if (clearCount >= 10)
		{
			_toBeContinuePanel.SetActive(true);
			// Reparenting puts the panel inside the scrolling row so it moves with the stage
			// pages. localScale is reset right after because SetParent keeps the world scale by
			// default, which can change the local scale.
			_toBeContinuePanel.transform.SetParent(_contentsObject.transform);
			_toBeContinuePanel.transform.localScale = new Vector3(1, 1, 1);
		}

		// _stageSelectNo is static, so after returning from a stage the row opens on that stage's
		// page; for example, 3 moves the content to x = -2700.
		_stageMoveCount = _stageSelectNo;
		_contentsObject.transform.localPosition += new Vector3(-900 * _stageSelectNo, 0, 0);

	}

	// 左矢印押したときの処理
	public void LeftButton()
	{
		CountInterStitial();
		// Distance past the last full page. At x = -2000 this gives 200, under half a page, so the
		// count steps back one. From 450 or more past, the current page is kept.
		int pageOffset = (int)_contentsObject.transform.localPosition.x % 900;
		pageOffset *= -1;
		if (pageOffset<450)
		{
			_stageMoveCount --;
        }
		// Keeps the count at page 0 or above, so the content never scrolls right of x = 0.
		if (_stageMoveCount < 0)
		{
			_stageMoveCount = 0;
		}
		// Snapping to an exact multiple of 900 makes the next remainder start from 0.
		_contentsObject.transform.localPosition = new Vector3(-900 * _stageMoveCount, 0, 0);
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.PIKOPIKO);
	}
    // 右矢印押したときの処理
    public void RightButton()
	{
		CountInterStitial();
		// Taps are ignored while the count is above 9; at 9 the clamp below holds the position at
		// -8100.
		if (_stageMoveCount<=9)
		{
			int pageOffset = (int)_contentsObject.transform.localPosition.x % 900;
			pageOffset *= -1;
			// Trace: at x = -2000 Update has set the count to 2 and pageOffset is 200, so the
			// count becomes 3 and the row snaps to -2700. At x = -2500 the count is also 2, but
			// pageOffset is 700, so it becomes 4 and the row snaps to -3600.
			if (pageOffset < 450)
			{
				_stageMoveCount += 1;
			}
			else
			{
				_stageMoveCount += 2;
			}
			// Clamp to the last page, index 9, at x = -8100.
			if (_stageMoveCount > 9)
			{
				_stageMoveCount = 9;
			}
			_contentsObject.transform.localPosition = new Vector3(-900 * _stageMoveCount, 0, 0);
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.PIKOPIKO);
		}
		
	}


	public void LineSNSButton()
	{
		SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.SENTENCE_SPRING_SCENE_NAME);
	}

	/// <summary>
	/// 各ステージ用の処理
	/// </summary>
	public void MountainCherryButton()
	{
		// Stored so the row opens on page 0 the next time this scene starts; every stage button
		// below uses the same pattern with its own index.
		_stageSelectNo = 0;
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
		MountainCherrySceneManager._stageNo = 1;
		MountainCherrySceneManager._skipOpening = false;
		SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME);
	}
	public void InstaInoueButton()
	{
		// Reads the unlock list built in Start. A locked stage opens the description popup with
		// the message instead and loads nothing. The list needs at least ten entries for the index
		// 9 button.
		if (_stageAbleList[1] == 1)
		{
			_stageSelectNo = 1;
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
			InstaInoueSceneManager._sceneVersion = 1;
			SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.INSTA_INOUE_SCENE_NAME);
		}
		else
		{
			//////////////////////注意書き表示対応/////////////////////////////////
			_descriptionPopup.SetActive(true);
			_descriptionText.text = "他ステージをクリアすると\n順番に解放されます";
			//////////////////////注意書き表示対応/////////////////////////////////
		}
	}

	public void MatuiButton()
	{
		if (_stageAbleList[2] == 1)
		{
			_stageSelectNo = 2;
			MatuiSceneManager._skipOpening = false;
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
			SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.MATUI_SCENE_NAME);
		}
		else
		{
			//////////////////////注意書き表示対応/////////////////////////////////
			_descriptionPopup.SetActive(true);
			_descriptionText.text = "他ステージをクリアすると\n順番に解放されます";
			//////////////////////注意書き表示対応/////////////////////////////////
		}
	}

	public void YasumuraButton()
	{
		if (_stageAbleList[3] == 1)
		{
			_stageSelectNo = 3;
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
			SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.YASUMURA_SCENE_NAME);
		}
		else
		{
			//////////////////////注意書き表示対応/////////////////////////////////
			_descriptionPopup.SetActive(true);
			_descriptionText.text = "他ステージをクリアすると\n順番に解放されます";
			//////////////////////注意書き表示対応/////////////////////////////////
		}
	}



	public void SakagutiButton()
	{
		if (_stageAbleList[4] == 1)
		{
			_stageSelectNo = 4;
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
			SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.SAKAGUTI_SCENE_NAME);
		}
		else
		{
			//////////////////////注意書き表示対応/////////////////////////////////
			_descriptionPopup.SetActive(true);
			_descriptionText.text = "他ステージをクリアすると\n順番に解放されます";
			//////////////////////注意書き表示対応/////////////////////////////////
		}
	}



	public void MountainCherryButton2()
	{
		if (_stageAbleList[5] == 1)
		{
			_stageSelectNo = 5;
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
			// Sets the same scene manager fields as the index 0 button, but with _stageNo 2 and a
			// second scene name.
			MountainCherrySceneManager._stageNo = 2;
			MountainCherrySceneManager._skipOpening = false;
			SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME2);
		}
		else
		{
			//////////////////////注意書き表示対応/////////////////////////////////
			_descriptionPopup.SetActive(true);
			_descriptionText.text = "他ステージをクリアすると\n順番に解放されます";
			//////////////////////注意書き表示対応/////////////////////////////////
		}
	}

	public void ToyotagiinButton()
	{
		if (_stageAbleList[6] == 1)
		{
			_stageSelectNo = 6;
			ToyotagiinGameManager._OpeningSkip = false;
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
			SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.TOYOTAGIIN_NAME);
		}
		else
		{
			//////////////////////注意書き表示対応/////////////////////////////////
			_descriptionPopup.SetActive(true);
			_descriptionText.text = "他ステージをクリアすると\n順番に解放されます";
			//////////////////////注意書き表示対応/////////////////////////////////
		}
	}

	public void AkiraButton()
	{
		if (_stageAbleList[7] == 1)
		{
			_stageSelectNo = 7;
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
			SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.AKIRA_SCENE_NAME);
		}
		else
		{
			//////////////////////注意書き表示対応/////////////////////////////////
			_descriptionPopup.SetActive(true);
			_descriptionText.text = "他ステージをクリアすると\n順番に解放されます";
			//////////////////////注意書き表示対応/////////////////////////////////
		}
	}

	public void InstaInoueButton2()
	{
		if (_stageAbleList[8] == 1)
		{
			_stageSelectNo = 8;
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
			// Loads the same scene name as the index 1 button; only _sceneVersion 2 tells them
			// apart.
			InstaInoueSceneManager._sceneVersion = 2;
			SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.INSTA_INOUE_SCENE_NAME);
		}
		else
		{
			//////////////////////注意書き表示対応/////////////////////////////////
			_descriptionPopup.SetActive(true);
			_descriptionText.text = "他ステージをクリアすると\n順番に解放されます";
			//////////////////////注意書き表示対応/////////////////////////////////
		}
	}


	public void AskaButton()
	{
		if (_stageAbleList[9] == 1)
		{
			_stageSelectNo = 9;
			ASKAGameManager._openingSkip = false;
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
			SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.ASKA_SCENE_NAME);
		}
		else
		{
			//////////////////////注意書き表示対応/////////////////////////////////
			_descriptionPopup.SetActive(true);
			_descriptionText.text = "他ステージをクリアすると\n順番に解放されます";
			//////////////////////注意書き表示対応/////////////////////////////////
		}
	}



	// 試作品テスト用ボタン
	public void HotelButton()
	{
		// These buttons load their scene directly, with no unlock check, sound effect or change to
		// _stageSelectNo.
		SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.HOTEL_SCENE_NAME);
	}

	public void NarumiyaButton()
	{
		SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.NARUMIYA_SCENE_NAME);
	}

	public void HukuyamaButton()
	{
		SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.HUKUYAMA_SCENE_NAME);
	}

	public void KeisukeButton()
	{
		SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.KEISUKE_SCENE_NAME);
	}

	public void MissileButton()
	{
		SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.MISSILE_SCENE_NAME);
	}

	public void NasuDButton()
	{
		SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.NASUD_SCENE_NAME);
	}

	public void ObokataButton()
	{
		SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.OBOKATA_SCENE_NAME);
	}

	public void StalkerButton()
	{
		SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.STALKER_SCENE_NAME);
	}

	public void SamuraButton()
	{
		SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.SAMURA_SCENE_NAME);
	}

	/// <summary>
	/// おすすめのステージボタン
	/// </summary>
	public void RecommendOpen()
	{
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.PIKOPIKO);
		_recommendPanel.SetActive(true);
	}
    public void RecommendClose()
    {
		SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.PIKOPIKO);
		_recommendPanel.SetActive(false);
    }

	//////////////////////注意書き表示対応/////////////////////////////////
	public void DescriptionClose()
	{
		_descriptionPopup.SetActive(false);
	}
	//////////////////////注意書き表示対応/////////////////////////////////


    void Update()
    {
		// 背景を徐々に変動させる
		
		_time += Time.deltaTime * 0.025f;
		// The offset grows by 0.025 per second, so the texture has moved one full height after 40
		// seconds.
		_backGround.uvRect = new Rect(new Vector2(0, -_time), new Vector2(1, 1));

        //-------------------------新ステージ選択処理スクロール部分-------------------------------------------------------------------
        _stageMoveCount = ((int)_contentsObject.transform.localPosition.x / 900);
		// Integer division truncates toward zero, so x = -1300 gives page 1 and x = -400 gives
		// page 0; a positive x gives a negative page.
		_stageMoveCount *= -1;
		// On page 0 the left arrow appears only once the row has moved more than 450 units left;
		// at x = -400 it stays hidden.
		if (_stageMoveCount<=0)
		{
			// x < n
			if (-(int)_contentsObject.transform.localPosition.x > 450)
			{
				// n < x
				_leftButton.SetActive(true);
            }
			else
			{
				_leftButton.SetActive(false);
            }

		}
		else
		{
			_leftButton.SetActive(true);
		}


		// 7以下であれば両方の矢印を表示
		if (_stageMoveCount < 8)
		{
			// Pages 0 to 7 always show the right arrow.
			_rightButton.SetActive(true);
		}
		// 現在の座標 < 7650 であれば(もうひとつ動ける位置であれば)
		else if (7650 > -(int)_contentsObject.transform.localPosition.x)
		{
			// On page 8 (x from -7200 to -8099), the arrow stays while the row is less than 7650
			// units left: x = -7400 shows it and x = -7700 hides it. Page 9 and beyond also hide
			// it.
			_rightButton.SetActive(true);
		}
		else
		{
			_rightButton.SetActive(false);
		}
        //-------------------------新ステージ選択処理スクロール部分-------------------------------------------------------------------

        if (Input.GetMouseButtonDown(0))
		{
			// Any press of mouse button 0 restarts the 60-second idle countdown.
			_waitShowCheckTime = 60f;
		}
		_waitShowCheckTime -= Time.deltaTime;
		// When the countdown expires it is reset before the panel opens. Because OpenSleepPanel
		// sets timeScale to 0, deltaTime is 0 and the countdown does not move again until the
		// panel is closed.
		if (_waitShowCheckTime < 0)
		{
			_waitShowCheckTime = 60f;
			OpenSleepPanel();
		}
    }
  
}
