/*
 * Runs a timed guessing game in which an enemy takes one of four spots, and the player must
 * already be on that spot when the round's countdown ends. Update counts each round down on
 * _countText, calls SetEnemyCharaPosition once per round, and at round end compares the player's
 * bit mask with the enemy's through GameStateCheck. The four button handlers move player markers
 * and rebuild the mask. After five rounds play pauses for an animation; from then on three enemies
 * appear each round and the player must mark all three spots. Clear, or GameOver followed by
 * GameOverClose, reports the result to StageFinishManager.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class YasumuraSceneManager : SingletonMonoBehaviour<YasumuraSceneManager>{
    [SerializeField]
    private GameObject _enemyChara;
    [SerializeField]
    private GameObject _enemyChara_2;
    [SerializeField]
    private GameObject _enemyChara_3;

    [SerializeField]
    private GameObject _playerChara;
    [SerializeField]
    private GameObject _playerChara_2;
    [SerializeField]
    private GameObject _playerChara2;
    [SerializeField]
    private GameObject _playerChara2_2;

    [SerializeField]
    private GameObject _ladyChara;

    [SerializeField]
    private GameObject _backGroundMorning;

    [SerializeField]
    private Transform _charactersTransform;

    [SerializeField]
    private GameObject _clearObject;

    [SerializeField]
    private GameObject _gameOverObject;

    [SerializeField]
    private GameObject _kamihubuki;	//紙吹雪

    [SerializeField]
    private Text _countText;


    /// <summary>
    /// Seconds left in the current round, as shown in _countText. It starts at 3, so the first
    /// round is about one second shorter than later rounds, which restart at 4.
    /// </summary>
    private float _countTime = 3.0f;
    /// <summary>
    /// Rounds still to play. Above 5, one enemy and one player marker are used; at 5 or below,
    /// three enemies appear and the player marks up to three spots.
    /// </summary>
    private int _gameCount = 10;

    private bool _startAnimationFinish;     // スタートアニメーションが完了したかどうか
    private bool _pauseAnimationEffectStart;    // ポーズアニメーションを始めたかどうか
    /// <summary>
    /// True until the enemy has been placed for the current round. Update clears it when placing
    /// the enemy and sets it again at round end, so placement happens once per round.
    /// </summary>
    private bool _enemyPositionCheck = true;

    private enum ENEMY_POSITION_ID
    {
        UP,
        DOWN,
        LEFT,
        RIGHT,
    }
    private ENEMY_POSITION_ID enemyPosition = ENEMY_POSITION_ID.LEFT;



    [SerializeField]
    private GameObject _tutorial;


    [SerializeField]
    private GameObject _gameOverImageObject;
    [SerializeField]
    private GameObject _gameOverFadeObject;

    private bool _gameOverTap;     // ゲームオーバー画面をタップしたかどうか

    /// <summary>
    /// Bit mask of the player's spots: 1 up, 2 down, 4 left, 8 right. GameStateCheck needs it to
    /// equal _enemySelectPosition exactly.
    /// </summary>
    private uint _selectPosition;           // 現在の選択しているポジション
    /// <summary>
    /// Uses the same encoding. In the three-enemy phase it holds three bits; for example, enemies
    /// at down, left and right give 2+4+8 = 14.
    /// </summary>
    private uint _enemySelectPosition;      // 敵の選択しているポジション
    
    public static int _hintNum = 0;


    /// <summary>
    /// Active player markers of the three-enemy phase, in the order they were picked. The button
    /// handlers keep it to at most three entries.
    /// </summary>
    private List<GameObject> _selectObjectList = new List<GameObject>();

    void Start()
    {
        SingletonMonoBehaviour<GameSceneHeaderManager>.Instance.SetStageTitle("迫りくる記者から脱出せよ！");
        // With _gameCount at 10, this shows the single marker at the down spot and sets
        // _selectPosition to 2, so the player starts on a valid spot.
        DownButton();

        SingletonMonoBehaviour<SoundManager>.Instance.StopSE();
        SingletonMonoBehaviour<SoundManager>.Instance.PlayBGM((int)SoundManager.SOUND_ID.BOTIBOTI);
    }

    /// <summary>
    /// Whatever flag is passed, this only opens the tutorial. The countdown waits until
    /// TutorialPanel sets _startAnimationFinish.
    /// </summary>
    public void SetStartAnimationFinish(bool flag)
    {
        // チュートリアル呼出し
        _tutorial.SetActive(true);
    }

    /// <summary>
    /// チュートリアルウィンドウを閉じてスタートアニメーション終了
    /// </summary>
    public void TutorialPanel()
    {
        // Setting this lets Update start the countdown.
        _startAnimationFinish = true;

        // チュートリアルウィンドウを非表示に
        _tutorial.SetActive(false);
    }

    public void SetEnemyCharaPosition()
    {
        // With int arguments Random.Range leaves out the upper bound, so randPosition is 0 to 3
        // and each case below is equally likely.
        int randPosition = Random.Range(0, 4);

        // One enemy: the case picks its spot and the matching single bit. For example, case 2 puts
        // it at the left, mirrors it with x scale -1 and gives mask 4.
        if (_gameCount > 5)
        {
            switch (randPosition)
            {
                case 0:
                    _enemyChara.transform.localPosition = new Vector3(-46f, 51f, 0f);
                    _enemyChara.transform.localScale = new Vector3(1f, 1f, 1f);
                    _enemySelectPosition = 1;
                    break;
                case 1:
                    _enemyChara.transform.localPosition = new Vector3(-14f, -230f, 0f);
                    _enemyChara.transform.localScale = new Vector3(1f, 1f, 1f);
                    _enemySelectPosition = 2;
                    break;
                case 2:
                    _enemyChara.transform.localPosition = new Vector3(-346f, -115f, 0f);
                    _enemyChara.transform.localScale = new Vector3(-1f, 1f, 1f);
                    _enemySelectPosition = 4;
                    break;
                case 3:
                    _enemyChara.transform.localPosition = new Vector3(346f, -115f, 0f);
                    _enemyChara.transform.localScale = new Vector3(1f, 1f, 1f);
                    _enemySelectPosition = 8;
                    break;
            }
        }
        else
        {
            // Three enemies: randPosition names the one spot left empty and the other three are
            // filled. For example, case 0 leaves the top free and gives 2+4+8 = 14.
            switch (randPosition)
            {
                case 0:
                    _enemyChara.transform.localPosition = new Vector3(-14f, -230f, 0f);
                    _enemyChara.transform.localScale = new Vector3(1f, 1f, 1f);

                    _enemyChara_2.transform.localPosition = new Vector3(-346f, -115f, 0f);
                    _enemyChara_2.transform.localScale = new Vector3(-1f, 1f, 1f);

                    _enemyChara_3.transform.localPosition = new Vector3(346f, -115f, 0f);
                    _enemyChara_3.transform.localScale = new Vector3(1f, 1f, 1f);
                    _enemySelectPosition = 2+4+8;
                    break;
                case 1:
                    _enemyChara.transform.localPosition = new Vector3(-46f, 51f, 0f);
                    _enemyChara.transform.localScale = new Vector3(1f, 1f, 1f);

                    _enemyChara_2.transform.localPosition = new Vector3(-346f, -115f, 0f);
                    _enemyChara_2.transform.localScale = new Vector3(-1f, 1f, 1f);

                    _enemyChara_3.transform.localPosition = new Vector3(346f, -115f, 0f);
                    _enemyChara_3.transform.localScale = new Vector3(1f, 1f, 1f);
                    _enemySelectPosition = 1 + 4 + 8;
                    break;
                case 2:
                    _enemyChara.transform.localPosition = new Vector3(-46f, 51f, 0f);
                    _enemyChara.transform.localScale = new Vector3(1f, 1f, 1f);

                    _enemyChara_2.transform.localPosition = new Vector3(-14f, -230f, 0f);
                    _enemyChara_2.transform.localScale = new Vector3(1f, 1f, 1f);

                    _enemyChara_3.transform.localPosition = new Vector3(346f, -115f, 0f);
                    _enemyChara_3.transform.localScale = new Vector3(1f, 1f, 1f);
                    _enemySelectPosition = 1 + 2 + 8;
                    break;
                case 3:
                    _enemyChara.transform.localPosition = new Vector3(-46f, 51f, 0f);
                    _enemyChara.transform.localScale = new Vector3(1f, 1f, 1f);

                    _enemyChara_2.transform.localPosition = new Vector3(-14f, -230f, 0f);
                    _enemyChara_2.transform.localScale = new Vector3(1f, 1f, 1f);

                    _enemyChara_3.transform.localPosition = new Vector3(-346f, -115f, 0f);
                    _enemyChara_3.transform.localScale = new Vector3(-1f, 1f, 1f);
                    _enemySelectPosition = 1 + 2 + 4;
                    break;
            }

            _enemyChara_2.SetActive(true);
            _enemyChara_3.SetActive(true);

            // Each three-enemy round starts with no player marks, so the player must pick the
            // spots again after the enemies appear. PlayerSelectStateCheck then recomputes
            // _selectPosition, which drops to 0 when every active marker was in the list.
            foreach (GameObject obj in _selectObjectList)
            {
                obj.SetActive(false);
            }
            _selectObjectList.Clear();
            PlayerSelectStateCheck();
        }

        // The characters are re-sorted before the enemy is shown, so its depth matches its new y
        // position.
        CheckCharaHierarchyIndex();

        _enemyChara.SetActive(true);
    }

    /// <summary>
    /// 敵が選択してるアイコンに近い選択しているアイコンを返す
    /// 選択してない場合はnullを返す
    /// </summary>
    private GameObject CheckPrioritySelectPlayerChara()
    {
        // Walks the picks from oldest to newest and skips each one that sits on a spot an enemy
        // holds, so the first pick returned is a wrong one. For example, with enemy mask 14 and
        // picks [down, up, left], it returns up. Null means every pick matches an enemy.
        foreach (GameObject obj in _selectObjectList)
        {
            if ((_enemySelectPosition & 1) != 0 && obj == _playerChara_2)
            {
                continue;
            }

            if ((_enemySelectPosition & 2) != 0 && obj == _playerChara2_2)
            {
                continue;
            }

            if ((_enemySelectPosition & 4) != 0 && obj == _playerChara)
            {
                continue;
            }

            if ((_enemySelectPosition & 8) != 0 && obj == _playerChara2)
            {
                continue;
            }

            return obj;
        }

        return null;
    }

	public void UpButton () {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.ENTER);
        // Single-enemy phase: one marker is moved and _selectPosition is set directly. The up and
        // down spots share _playerChara2, and left and right share _playerChara.
        if (_gameCount > 5)
        {
            _playerChara.SetActive(false);
            _playerChara2.SetActive(true);
            _playerChara2.transform.localPosition = new Vector3(-80f, -4f, 0f);
            _selectPosition = 1;
        }
        else
        {
            // Three-enemy phase: pressing a spot that is already marked adds nothing. A new mark
            // beyond three first removes a wrong pick, or removes the oldest pick when all three
            // are right.
            if (_playerChara_2.activeSelf == false)
            {
                if (_selectObjectList.Count >= 3)
                {
                    GameObject removeObj = CheckPrioritySelectPlayerChara();
                    
                    if (removeObj != null)
                    {
                        removeObj.SetActive(false);
                        _selectObjectList.Remove(removeObj);
                    }
                    else
                    {
                        // No wrong pick was found, so the oldest pick at index 0 is removed.
                        _selectObjectList[0].SetActive(false);
                        _selectObjectList.Remove(_selectObjectList[0]);
                    }
                }

                _selectObjectList.Add(_playerChara_2);
                _playerChara_2.SetActive(true);
                _playerChara_2.transform.localPosition = new Vector3(-80f, -4f, 0f);
            }

            PlayerSelectStateCheck();
        }

        // Runs after every move so overlapping characters are redrawn in the order of their new y
        // positions.
        CheckCharaHierarchyIndex();
        
    }
    
    public void LeftButton()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.ENTER);
        if (_gameCount > 5)
        {
            _playerChara.SetActive(true);
            _playerChara2.SetActive(false);
            _playerChara.transform.localPosition = new Vector3(-132f, -56f, 0f);
            // A negative x scale mirrors the marker so it faces the other way at the left spot.
            _playerChara.transform.localScale = new Vector3(-1f, 1f, 1f);
            _selectPosition = 4;
        }
        else
        {
            if (_playerChara.activeSelf == false)
            {
                if (_selectObjectList.Count >= 3)
                {
                    GameObject removeObj = CheckPrioritySelectPlayerChara();

                    if (removeObj != null)
                    {
                        removeObj.SetActive(false);
                        _selectObjectList.Remove(removeObj);
                    }
                    else
                    {
                        _selectObjectList[0].SetActive(false);
                        _selectObjectList.Remove(_selectObjectList[0]);
                    }
                }
                _selectObjectList.Add(_playerChara);
                _playerChara.SetActive(true);
                _playerChara.transform.localPosition = new Vector3(-132f, -56f, 0f);
                _playerChara.transform.localScale = new Vector3(-1f, 1f, 1f);
            }

            PlayerSelectStateCheck();
        }
        
        CheckCharaHierarchyIndex();
    }

    public void RightButton()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.ENTER);
        if (_gameCount > 5)
        {
            _playerChara.SetActive(true);
            _playerChara2.SetActive(false);
            _playerChara.transform.localPosition = new Vector3(132f, -56f, 0f);
            _playerChara.transform.localScale = new Vector3(1f, 1f, 1f);
            _selectPosition = 8;
        }
        else
        {
            if (_playerChara2.activeSelf == false)
            {
                if (_selectObjectList.Count >= 3)
                {
                    GameObject removeObj = CheckPrioritySelectPlayerChara();

                    if (removeObj != null)
                    {
                        removeObj.SetActive(false);
                        _selectObjectList.Remove(removeObj);
                    }
                    else
                    {
                        _selectObjectList[0].SetActive(false);
                        _selectObjectList.Remove(_selectObjectList[0]);
                    }
                }

                _selectObjectList.Add(_playerChara2);
                _playerChara2.SetActive(true);
                _playerChara2.transform.localPosition = new Vector3(132f, -56f, 0f);
                _playerChara2.transform.localScale = new Vector3(1f, 1f, 1f);
            }

            PlayerSelectStateCheck();
        }

        CheckCharaHierarchyIndex();
    }

    public void DownButton()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.ENTER);
        if (_gameCount > 5)
        {
            _playerChara.SetActive(false);
            _playerChara2.SetActive(true);
            _playerChara2.transform.localPosition = new Vector3(-50f, -128f, 0f);
            // Start relies on this branch to set the opening selection to the down spot.
            _selectPosition = 2;
        }
        else
        {
            // When called from IncreaseAnimationFinish the list has just been cleared, so this
            // adds the down marker as the first pick of the three-enemy phase.
            if (_playerChara2_2.activeSelf == false)
            {
                if (_selectObjectList.Count >= 3)
                {
                    GameObject removeObj = CheckPrioritySelectPlayerChara();

                    if (removeObj != null)
                    {
                        removeObj.SetActive(false);
                        _selectObjectList.Remove(removeObj);
                    }
                    else
                    {
                        _selectObjectList[0].SetActive(false);
                        _selectObjectList.Remove(_selectObjectList[0]);
                    }
                }

                _selectObjectList.Add(_playerChara2_2);
                _playerChara2_2.SetActive(true);
                _playerChara2_2.transform.localPosition = new Vector3(-50f, -128f, 0f);
            }

            PlayerSelectStateCheck();
        }

        CheckCharaHierarchyIndex();
    }

    /// <summary>
    /// y座標を参照してヒエラルキー順を入れなおす
    /// </summary>
    private void CheckCharaHierarchyIndex()
    {
        // Every character takes part in the ordering, including inactive ones.
        List<GameObject> objList = new List<GameObject>();
        objList.Add(_ladyChara);
        objList.Add(_playerChara);
        objList.Add(_playerChara_2);
        objList.Add(_playerChara2);
        objList.Add(_playerChara2_2);
        objList.Add(_enemyChara);
        objList.Add(_enemyChara_2);
        objList.Add(_enemyChara_3);

        // Each pass compares item i with the whole list and swaps whenever item j is lower, which
        // leaves the list ordered from highest y to lowest. For example, [-230, 51] becomes [51,
        // -230].
        for (int i = 0; i < objList.Count; i++)
        {
            for (int j = 0; j < objList.Count; j++)
            {
                if (objList[j].transform.localPosition.y < objList[i].transform.localPosition.y)
                {
                    GameObject tmp = objList[j];
                    objList[j] = objList[i];
                    objList[i] = tmp;
                }
            }
        }

        // Moving each object to the last sibling in that order leaves the lowest character as the
        // last sibling, so with sibling-based draw order it is drawn in front.
        foreach (GameObject obj in objList)
        {
            obj.transform.SetAsLastSibling();
        }
    }

    /// <summary>
    /// 振り返りアニメーションを開始
    /// </summary>
    public void IncreaseAnimationStart()
    {
        // The Animator is enabled before playing because it may have been turned off after an
        // earlier clip. Update registers this method as the onFinished callback of the enemy's
        // exit tween at the halfway round.
        _charactersTransform.GetComponent<Animator>().enabled = true;
        _charactersTransform.GetComponent<Animator>().Play("YasumuraIncreaseAnimation");
    }

    /// <summary>
    /// 振り返りアニメーション終了
    /// </summary>
    public void IncreaseAnimationFinish()
    {
        // Clearing the pause flag resumes the countdown. All markers are hidden and the pick list
        // is cleared before DownButton, which now takes the three-enemy branch because _gameCount
        // is 5.
        _pauseAnimationEffectStart = false;

        _playerChara.SetActive(false);
        _playerChara2.SetActive(false);
        _playerChara2_2.SetActive(false);
        _playerChara_2.SetActive(false);
        _selectObjectList.Clear();
        DownButton();
    }

    private void Clear()
    {
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.VICTORY);
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE2((int)SoundManager.SE_ID.VICTORY_2);
        // Clearing the flag stops the countdown part of Update, which then only re-sorts the
        // characters each frame.
        _startAnimationFinish = false;
        _clearObject.SetActive(true);
    }

    /// <summary>
    /// ステージ終了
    /// ゲーム成功を返す
    /// </summary>
    public void ClearClose()
    {
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init(true);
    }

    /// <summary>
    /// ゲームオーバー
    /// </summary>
    private void GameOver()
    {
        // Stops the countdown so no further rounds are judged.
        _startAnimationFinish = false;
        _gameOverObject.SetActive(true);
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SHATTER);
        // The first of GameOverClose's two stages runs one second later, called by name.
        Invoke("GameOverClose", 1f);
    }

    /// <summary>
    /// ゲームオーバー画面をクローズ
    /// </summary>
    public void GameOverClose()
    {
        // The first call shows the game-over image, plays the fade tween in reverse and schedules
        // itself again after 3 seconds. The second call reports failure to StageFinishManager.
        // Because the method is public, a call from elsewhere moves through the same two stages.
        if (_gameOverTap)
        {
            SingletonMonoBehaviour<StageFinishManager>.Instance.Init(false);
        }
        else
        {
            _gameOverTap = true;
            _gameOverImageObject.SetActive(true);
            _gameOverFadeObject.GetComponent<uTools.TweenAlpha>().PlayReverse();
            Invoke("GameOverClose", 3f);
        }
    }

    /// <summary>
    /// ゲームの状態をチェック
    /// </summary>
    private bool GameStateCheck()
    {
        // Needs an exact match. In the three-enemy phase, a missing or extra bit makes the masks
        // differ; for example, picks 2+4 against enemies 2+4+8 fail.
        if (_enemySelectPosition != _selectPosition)
        {
            GameOver();
            return false;
        }

        return true;
    }

    /// <summary>
    /// プレイヤーの選択してる位置をチェック
    /// </summary>
    private void PlayerSelectStateCheck()
    {
        // The mask is rebuilt from which markers are active rather than from the list, so every
        // visible marker counts.
        _selectPosition = 0;

        if (_playerChara_2.activeSelf == true)
        {
            _selectPosition |= 1;
        }

        if (_playerChara2_2.activeSelf == true)
        {
            _selectPosition |= 2;
        }

        if (_playerChara.activeSelf == true)
        {
            _selectPosition |= 4;
        }

        if (_playerChara2.activeSelf == true)
        {
            _selectPosition |= 8;
        }
    }

    void Update()
    {
        // Flipping the sign of the x scale mirrors the confetti on every frame for as long as it
        // exists.
        if (_kamihubuki != null)	//紙ふぶき
        {
            Vector3 scale = _kamihubuki.transform.localScale;
            scale.x *= -1;
            _kamihubuki.transform.localScale = scale;
        }

        // Before the tutorial closes, during the halfway animation, and after a clear or game
        // over, only the draw order is refreshed, since animations may be moving the characters.
        if (_pauseAnimationEffectStart || _startAnimationFinish == false)
        {
            CheckCharaHierarchyIndex();
            return;
        }

        // All rounds have been played, so there is nothing left to count.
        if (_gameCount <= 0)
        {
            return;
        }

        // Round end. After the reset to 4 minus this frame's delta the text reads 3. About a
        // second later it reads 2 and the enemy is placed, then it reads 1, and the round is
        // judged once the value drops below 1.
        if (_countTime < 1f)
        {
            _countTime = 4f;
            _countTime -= Time.deltaTime;
            _countText.text = ((int)_countTime).ToString();
            _enemyPositionCheck = true;
            // The enemy is hidden at each judgment, and SetEnemyCharaPosition shows it again in
            // the next round.
            _enemyChara.SetActive(false);
            _gameCount--;

            // Halfway point after five judged rounds. The morning background's alpha tween plays
            // forward, the countdown pauses, and the enemy slides from its current spot to (1000,
            // -450). When that tween ends IncreaseAnimationStart runs, and its animation leads to
            // IncreaseAnimationFinish, which unpauses.
            if(_gameCount == 5)
            {
                _backGroundMorning.GetComponent<uTools.TweenAlpha>().enabled = true;
                _backGroundMorning.GetComponent<uTools.TweenAlpha>().Play(true);
                _pauseAnimationEffectStart = true;

                _enemyChara.SetActive(true);
                _enemyChara.GetComponent<uTools.TweenPosition>().from = _enemyChara.transform.localPosition;
                _enemyChara.GetComponent<uTools.TweenPosition>().to = new Vector3(1000f, -450f, 0f);
                // Old listeners are removed first so that IncreaseAnimationStart is the only
                // callback for this tween.
                _enemyChara.GetComponent<uTools.TweenPosition>().onFinished.RemoveAllListeners();
                _enemyChara.GetComponent<uTools.TweenPosition>().onFinished.AddListener(IncreaseAnimationStart);
                _enemyChara.GetComponent<uTools.TweenPosition>().Play(true);
            }
            
            // GameStateCheck runs at every round end, the halfway one included, and ends the game
            // on a mismatch. The stage is cleared only when the check passes and no rounds remain.
            if (GameStateCheck() == true && _gameCount <= 0)
            {
                Clear();
            }
        }
        else
        {
            _countTime -= Time.deltaTime;
            _countText.text = ((int)_countTime).ToString();

            // Placement happens once per round, about a second in, because it resets
            // _enemyPositionCheck. In the first round _countTime starts at 3, so the enemy appears
            // on the first counted frame.
            if(_countTime < 3f && _enemyPositionCheck == true)
            {
                _enemyPositionCheck = false;
                SetEnemyCharaPosition();
            }
        }
    }
}
