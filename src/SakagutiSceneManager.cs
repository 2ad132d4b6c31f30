/*
 * Runs a timed one-on-one fight stage. After the opening and a two-page tutorial, the attack and
 * guard buttons go to the player's controller, and Attack(GameObject) damages whichever side was
 * hit and rescales the HP and special gauge objects to the new rates. Update counts down 60
 * seconds, offers the finishing move only when the player's special rate is full and the enemy's
 * HP rate is below 0.1, and ends hit flashes once their one-second timers run out. The shared
 * _startAnimationFinish flag gates all of Update: tutorialPanel2 sets it, and each shown win or
 * lose path clears it, while StageResultTap hands _clearFlag to StageFinishManager.
 */
using UnityEngine;
using udebug = UTIL_Debug;
using UnityEngine.UI;
using DG.Tweening;
using uTools;

/// <summary>
/// サカグチデスバスター用シーンマネージャー
/// </summary>
public class SakagutiSceneManager : SingletonMonoBehaviour<SakagutiSceneManager>
{
    /// <summary>
    /// プレイヤーのアクションを管理するオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject _playerActionControl;

    /// <summary>
    /// プレイヤー側の体力ゲージ
    /// </summary>
    [SerializeField]
    private GameObject _playerHp;

    /// <summary>
    /// プレイヤー側の必殺ゲージ
    /// </summary>
    [SerializeField]
    private GameObject _playerSpecial;

    /// <summary>
    /// 敵キャラのアクションを管理するオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject _enemyActionControl;

    /// <summary>
    /// 敵キャラ側の体力ゲージ
    /// </summary>
    [SerializeField]
    private GameObject _enemyHp;

    /// <summary>
    /// 敵キャラ側の必殺ゲージ
    /// </summary>
    [SerializeField]
    private GameObject _enemySpecial;

    /// <summary>
    /// ゲーム終了時の勝利判定パネル
    /// </summary>
    [SerializeField]
    private GameObject _winPanel;

    //ゲーム終了時の敗北判定パネル
    [SerializeField]
    private GameObject _losePanel;

    //スキル発動ボタン
    [SerializeField]
    private GameObject _skillOKButton;

    /// <summary>
    /// 必殺技時の連打ゲームのクリアフラグ
    /// </summary>
    private bool _clearFlag = false;

    /// <summary>
    /// 必殺技時の連打ゲームの連打数
    /// </summary>
    private int _comboTapCount = 0;

    /// <summary>
    /// 制限時間表示のテキスト
    /// </summary>
    [SerializeField]
    private Text _timeLimitText;

    //Hintシーン参照用
    public static int _hintNum = 0;

    /// <summary>
    /// チュートリアル画面用のオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject _tutorial;

    /// <summary>
    /// チュートリアル画面を構成する画像１
    /// </summary>
    [SerializeField]
    private GameObject _tutorial1;

    /// <summary>
    /// チュートリアル画面を構成する画像２
    /// </summary>
    [SerializeField]
    private GameObject _tutorial2;

    /// <summary>
    /// アニメーションが終了した判定
    /// </summary>
    public bool _startAnimationFinish;

    /// <summary>
    /// プレイヤー用のダメージ演出を行う時間
    /// </summary>
    private float _playerDamageTime = 1f;

    /// <summary>
    /// 敵キャラ用のダメージ演出を行う時間
    /// </summary>
    private float _enemyDamageTime = 1f;

    /// <summary>
    /// 制限時間用の変数(60秒)
    /// </summary>
    private float _time = 60;

    /// <summary>
    /// 必殺可能時の必殺ボタンON判定用変数
    /// </summary>
    /// <param name="flag"></param>
    public void SetSkillOK(bool flag)
    {
        // While play runs, Update sets this button's state every frame, so a value passed here
        // lasts only until the next Update frame in which _startAnimationFinish is true.
        _skillOKButton.SetActive(flag);
    }

    /// <summary>
    /// チュートリアル内容を切り替えます
    /// </summary>
    public void tutorialPanel()
    {
        // First tutorial step, which swaps page one for page two; tutorialPanel2 must follow to
        // close the tutorial and start play.
        _tutorial1.SetActive(false);
        _tutorial2.SetActive(true);
    }

    /// <summary>
    /// チュートリアルのパネルを閉じた時のOrder
    /// </summary>
    public void tutorialPanel2()
    {
        // Closing the tutorial is what starts the match: the flag lets Update run the clock and
        // gauge checks, and enabling both Animators starts the characters, so until this runs
        // neither the timer nor the fighters move.
        _tutorial.SetActive(false);
        _tutorial2.SetActive(false);

        _startAnimationFinish = true;

        _enemyActionControl.GetComponent<Animator>().enabled = true;
        _playerActionControl.GetComponent<Animator>().enabled = true;

    }

    private void Start()
    {
        GameSceneHeaderManager.Instance.SetStageTitle("恐喝女を黙らせろ！");

        // Keeps Update idle through the opening and tutorial until tutorialPanel2 sets it.
        _startAnimationFinish = false;

        SoundManager.Instance.PlayBGM((int)SoundManager.SOUND_ID.BATTLE_VOICE);
        // The special gauge's colour tween stays off until Update finds the finishing move
        // available.
        _playerSpecial.GetComponent<TweenColor>().enabled = false;

    }

    /// <summary>
    /// オープニングの終了時の画面制御Order
    /// </summary>
    public void OpeningFinishStart()
    {
        // Shows the tutorial and sets both characters' colour tweens to opaque white with tweening
        // off, so neither starts in a tinted flash state.
        _tutorial.SetActive(true);

        //プレイヤー側のパネル表示取得
        _playerActionControl.GetComponent<TweenColor>().value = new Color(1f, 1f, 1f, 1f);
        _playerActionControl.GetComponent<TweenColor>().enabled = false;

        //敵キャラ側のパネル表示取得
        _enemyActionControl.GetComponent<TweenColor>().value = new Color(1f, 1f, 1f, 1f);
        _enemyActionControl.GetComponent<TweenColor>().enabled = false;
    }

    /// <summary>
    /// 攻撃ボタン押下時Order
    /// </summary>
    public void AttackButton()
    {
        // ActionEnable is checked first so presses are ignored while the player's controller
        // refuses an action; GuardButton uses the same check.
        if(_playerActionControl.GetComponent<PlayerGrapllingControl>().ActionEnable())
        {
            _playerActionControl.GetComponent<PlayerGrapllingControl>().Attack();
        }
    }

    /// <summary>
    /// ガードボタン押下時Order
    /// </summary>
    public void GuardButton()
    {
        if (_playerActionControl.GetComponent<PlayerGrapllingControl>().ActionEnable())
        {
            _playerActionControl.GetComponent<PlayerGrapllingControl>().Guard();
        }
    }

    /// <summary>
    /// 必殺発動時のOrder
    /// </summary>
    public void FinishAttackButton()
    {        
        // Clearing the flag stops Update, so a time-out can't show the lose panel over the outcome
        // chosen here.
        _startAnimationFinish = false;

        SoundManager.Instance.PlaySE((int)SoundManager.SE_ID.KNOCK_DOWN);
        // A win needs a special rate of at least 0.9 and an enemy HP rate below 0.1, e.g. 0.95 and
        // 0.05 win while 0.95 and 0.12 lose; Update only shows the button once the special rate
        // reaches 1.
        if (_playerActionControl.GetComponent<CharaGrapllingControlBase>().GetCharaSpecialRate() >= 0.9f && _enemyActionControl.GetComponent<CharaGrapllingControlBase>().GetCharaHPRate() < 0.1f)
        {
            _clearFlag = true;
            _winPanel.SetActive(true);
        }
        else
        {
            _losePanel.SetActive(true);
        }
    }

    /// <summary>
    /// ステージ勝敗結果表示を行ったときのOrder
    /// </summary>
    public void StageResultTap()
    {
        // _clearFlag starts false and is only set on the two win paths, so time-outs and knockouts
        // report a loss here.
        StageFinishManager.Instance.Init(_clearFlag);
    }

    /// <summary>
    /// 連打ゲームの連打判定
    /// </summary>
    public void ComboTapCheck()
    {
        // The count never resets in this class; the eleventh tap (11 > 10) is the first to win.
        _comboTapCount++;
        if (_comboTapCount > 10)
        {
            _startAnimationFinish = false;
            _clearFlag = true;
            _winPanel.SetActive(true);
        }
    }

    /// <summary>
    /// 攻撃時の画面表示の制御を行うOrder
    /// </summary>
    /// <param name="attacker"></param>
    public void Attack(GameObject attacker)
    {
        //今回のアタックが仮にプレイヤーだった場合
        if (_playerActionControl == attacker)
        {
            //敵キャラがガード状態の場合
            if (_enemyActionControl.GetComponent<CharaGrapllingControlBase>().NowGuardState())
            {
                //ガード時は１
                _enemyActionControl.GetComponent<CharaGrapllingControlBase>().Damage(1);
            }
            //ガード状態にいない場合
            else
            {
                // An unguarded player hit costs the enemy 5 and adds 8 to the player's special; a
                // guarded hit costs 1 and adds nothing, so the gauge fills only through clean
                // hits.
                _enemyActionControl.GetComponent<CharaGrapllingControlBase>().Damage(5);
                _playerActionControl.GetComponent<CharaGrapllingControlBase>().ChangeSpecial(8);
            }

            //必殺は共通、HPは敵キャラを表シテイル
            _playerSpecial.transform.localScale = new Vector3(_playerActionControl.GetComponent<CharaGrapllingControlBase>().GetCharaSpecialRate(), 1, 1);
            // Gauges are drawn by setting the x scale to the rate, so an HP rate of 0.4 draws the
            // bar at 40% of its width.
            _enemyHp.transform.localScale = new Vector3(_enemyActionControl.GetComponent<CharaGrapllingControlBase>().GetCharaHPRate(), 1, 1);
            //再生中といつ判定を行う
            _enemyActionControl.GetComponent<TweenColor>().enabled = true;
            // Resetting the timer to one second keeps the enemy's flash tween running; Update
            // switches it off and restores white when the timer runs out, so repeated hits within
            // a second extend the flash.
            _enemyDamageTime = 1f;
        }
        //敵がアタックを行った場合
        else
        {
            //プレイヤーキャラがガード状態の場合
            if (_playerActionControl.GetComponent<CharaGrapllingControlBase>().NowGuardState())
            {
                _playerActionControl.GetComponent<CharaGrapllingControlBase>().Damage(1);
            }
            else
            {
                // Enemy hits on an unguarded player cost 15, three times the player's 5; a guard
                // reduces either to 1.
                _playerActionControl.GetComponent<CharaGrapllingControlBase>().Damage(15);
            }
            //HPを変更（体力を表示）
            _playerHp.transform.localScale = new Vector3(_playerActionControl.GetComponent<CharaGrapllingControlBase>().GetCharaHPRate(), 1, 1);
            // The player's special gauge is redrawn here as well, although Damage leaves the special
            // rate unchanged.
            _playerSpecial.transform.localScale = new Vector3(_playerActionControl.GetComponent<CharaGrapllingControlBase>().GetCharaSpecialRate(), 1, 1);
            //プレイヤーの体力がなくなりゲームオーバー
            if (_playerActionControl.GetComponent<CharaGrapllingControlBase>().GetCharaHPRate() <= 0f)
            {
                // A knockout ends play: clearing the flag stops the timer so the lose panel stays
                // as the result.
                _startAnimationFinish = false;
                _losePanel.SetActive(true);
                SoundManager.Instance.PlaySE((int)SoundManager.SE_ID.KNOCK_DOWN);
            }
            //再生中といつ判定を行う
            _playerActionControl.GetComponent<TweenColor>().enabled = true;
            // Same one-second flash window as the enemy side, restarted on each hit.
            _playerDamageTime = 1f;
        }
    }

    private void Update()
    {
        //アニメーションが表示が終了してなければ処理させない
        if (!_startAnimationFinish)
        {
            // Returning before the countdown pauses the timer, the gauge check and the flash
            // resets during the opening, the tutorial and after any result.
            return;
        }

        //制限時間カウント用処理
        _time -= Time.deltaTime;

        // The cast truncates toward zero, so 59.7 shows 59 and the last fractional second shows 0.
        _timeLimitText.text = ((int)_time).ToString();

        //制限時間が0以下になったら操作不可以下敗北パネル表示
        if (_time <= 0)
        {
            // Later frames stop, but the rest of this frame still runs, so the finishing-move
            // check and flash resets below happen once more.
            _startAnimationFinish = false;
            _losePanel.SetActive(true);
            SoundManager.Instance.PlaySE((int)SoundManager.SE_ID.KNOCK_DOWN);
        }

        //必殺可能時ですぐに反応できるようにすぐ必殺判定を行う
        if (_playerActionControl.GetComponent<CharaGrapllingControlBase>().GetCharaSpecialRate() >= 1 && _enemyActionControl.GetComponent<CharaGrapllingControlBase>().GetCharaHPRate() < 0.1f)
        {
            // Nothing in this class disables the gauge tween again, whereas the button follows the
            // condition every frame.
            _playerSpecial.GetComponent<TweenColor>().enabled = true;
            _skillOKButton.SetActive(true);
        }
        else
        {
            _skillOKButton.SetActive(false);
        }

        //アタック時攻撃を受けていなければ行わない
        _playerDamageTime -= Time.deltaTime;
        // Both timers keep falling every frame even without hits, so each tween is forced off
        // repeatedly; only Attack setting a timer back to 1 lets a flash show for about one
        // second.
        if (_playerDamageTime <= 0f)
        {
            _playerActionControl.GetComponent<TweenColor>().value = new Color(1f, 1f, 1f, 1f);
            _playerActionControl.GetComponent<TweenColor>().enabled = false;
        }

        //アタック時攻撃を受けていなければ行わない
        _enemyDamageTime -= Time.deltaTime;
        if (_enemyDamageTime <= 0f)
        {
            _enemyActionControl.GetComponent<TweenColor>().value = new Color(1f, 1f, 1f, 1f);
            _enemyActionControl.GetComponent<TweenColor>().enabled = false;
        }
    }
}
