/*
 * Runs the Matui stage: after the opening and tutorial, Update spawns dust creatures at a
 * shrinking interval and ends the stage as lost after 30 seconds of play. Taps on creatures come
 * back through HokoriCharaDelete, which counts kills. KusuriDiscover sets a flag, and once there
 * are more than five kills and that flag is set, the woman appears. Tapping her in WomanDiscover
 * stops play and calls Clear two seconds later, and every ending path sets _startGameMain back to
 * false.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uTools;

// マツイ画面を管理するManager
public class MatuiSceneManager : SingletonMonoBehaviour<MatuiSceneManager> {

    // 今回のヒント枚数
    public static int _hintNum = 0;

    //初回チュートリアルスキップ
    public static bool _skipOpening;

    // 透明敵キャラ一時保存オブジェクト
    private List<GameObject> _enemyObjectList = new List<GameObject>();

    // ほこりキャラを倒した回数
    private int _enemyKillCount;

    // ドラッグを発見したかどうか
    private bool _dragDiscovered;

    // 敵透明キャラクターをつくる間隔（初期値）
    private float _createEnemyRateTime = 1.00f;

    [SerializeField]
    private GameObject _openingObject;

    [SerializeField]
    private Transform _enemyObjectsTransform;

    [SerializeField]
    private GameObject _enemyObjectPrefab;

    // シーンが始まってから経過した時間
    private float _gameElapsedTime = 0;

    // 次の透明敵キャラを生成するまでの時間
    private float _enemyCreateWaitTime = 0;

    [SerializeField]
    private GameObject _dragDiscoverPanel;

    [SerializeField]
    private GameObject _clearAnimationObject;

    /// <summary>
    /// The dust creatures read this before reacting to taps; it is true only between TutorialPanel
    /// and an ending.
    /// </summary>
    public bool _startGameMain = false;

    // シーン記述のオブジェクト
    [SerializeField]
    private GameObject _descriptionObject;

    [SerializeField]
    private GameObject _tutorial;

    [SerializeField]
    private GameObject _matuiMessage;

    [SerializeField]
    private GameObject _questionMark;

    [SerializeField]
    private GameObject _dustbox;

    [SerializeField]
    private GameObject _kusuri;

    [SerializeField]
    private GameObject _woman;

    [SerializeField]
    private GameObject _fox;

    [SerializeField]
    private GameObject _foxImage;

    [SerializeField]
    private GameObject _matui;
    

    #region Unityにより自動的に呼び出されるメソッド（変名しないこと）
    
    // Start is called before the first frame update
    private void Start() {
        GameSceneHeaderManager.Instance.SetStageTitle( "不倫の証拠を探しだせ！" );

        //BGM
        SoundManager.Instance.PlayBGM( (int)SoundManager.SOUND_ID.HONWAKAPAPPA );

        // _skipOpening is static, so it survives a scene reload. The first load plays the opening
        // and sets it, and each later load goes straight to play with the description gone and the
        // tutorial closed.
        if( _skipOpening ) {
            OpeningAnimationEnd();
            //説明パネル閉じる
            CloseDescription();
            //再スタートボタン
            TutorialPanel();
        }
        else {
            _skipOpening = true;

            //オープニング開始
            _startGameMain = false;
            // Play stays off until TutorialPanel runs.
            _openingObject.SetActive( true );
        }
    }
    #endregion

    // アニメーションで再生されるメソッド
    /// <summary>
    /// オープニングアニメーションが終わったら呼ばれる
    /// </summary>
    public void OpeningAnimationEnd() {
        _openingObject.SetActive( false );
    }

    /// <summary>
    /// ゲームオーバーを呼び出す
    /// </summary>
    public void GameOver() {
        _startGameMain = false;
        StageFinishManager.Instance.Init( false );
    }

    /// <summary>
    /// クリア時に再生されるメソッド
    /// </summary>
    public void Clear() {
        // VICTORY and VICTORY_2 play together, each on its own channel.
        SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.VICTORY );
        SoundManager.Instance.PlaySE2( (int)SoundManager.SE_ID.VICTORY_2 );
        _startGameMain = false;
        _clearAnimationObject.SetActive( true );
        // The creature container moves under the clear animation at sibling index 1, so the
        // creatures stay on screen during the clear effect and are drawn after the child at index
        // 0.
        _enemyObjectsTransform.transform.SetParent( _clearAnimationObject.transform );
        _enemyObjectsTransform.transform.SetSiblingIndex( 1 );

        HokoriCharaAlphaDelteAll();
    }




    // ゲーム進行上呼び出されるメソッド
    // ドラッグを発見した
    public void DiscoverDrag() {
        SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.ENTER );
        //シーン上の文章表示
        _dragDiscoverPanel.SetActive( true );
    }

    // 女性本体を発見した
    public void WomanDiscover() {
        // ゲーム中、女性を発見した時
        if ( _startGameMain ) {
            SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.SELECT );
            //ゲームのフラグを止める
            _startGameMain = false;
            //女性を左右に揺らさない
            _woman.transform.GetChild( 0 ).transform.GetChild( 0 ).GetComponent<Button>().enabled = false;
            _woman.transform.GetChild( 0 ).transform.GetChild( 0 ).GetComponent<TweenPosition>().enabled = false;

            // Matui's animator stops here. The Invoke that follows names Clear as a string, so
            // renaming Clear would leave the stage with no ending.
            _matui.GetComponent<Animator>().enabled = false;
            //2秒後にゲームクリア演出を呼び出す
            Invoke( "Clear", 2.0f );
        }
    }

    public void MatuiDamaged() {
        _matui.GetComponent<TweenRotation>().enabled = true;
        _matui.GetComponent<TweenRotation>().Play( true );
        _matui.GetComponent<TweenPosition>().enabled = true;
        _matui.GetComponent<TweenPosition>().Play( true );
    }

    // 透明キャラを倒した時に呼ぶ
    public void HokoriCharaDelete( GameObject go_compare ) {

        // The kill is counted before the list lookup. Update needs more than five, so the sixth
        // kill is the one that can reveal the woman.
        _enemyKillCount++;

        // The break right after Remove matters, because continuing a foreach over a List after
        // changing it throws InvalidOperationException.
        foreach ( GameObject go in _enemyObjectList ) {
            if ( go == go_compare ) {
                _enemyObjectList.Remove( go_compare );
                Destroy( go_compare );
                break;
            }
        }
    }

    public void HokoriCharaAlphaDelteAll() {
        foreach ( GameObject go in _enemyObjectList ) {
            go.GetComponent<Animator>().Play( "HokoriDeathAnimation" );
            // アニメーション終了後に削除
            Destroy( go, 4f );
        }
    }

    // ゴミ箱をタップした時の動作
    public void DustBoxButton() {
        SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.ENTER );
        _dustbox.GetComponent<Button>().enabled = false;
        // The button is switched off first, so the dust box moves 100 units right only once.
        _dustbox.transform.localPosition += new Vector3( 100, 0, 0 );
    }

    // 密かに置き場を発見した
    public void KusuriDiscover() {
        // A timeScale of 0 freezes Time.deltaTime, so spawning and the 30-second limit pause until
        // KusuriDiscoverCallBack sets it back to 1. This method also sets _dragDiscovered, the
        // flag Update needs to reveal the woman.
        Time.timeScale = 0;
        SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.ENTER );
        _matuiMessage.SetActive( true );
        _dragDiscovered = true;
        _kusuri.GetComponent<Image>().enabled = false;
        _kusuri.GetComponent<Button>().enabled = false;
        _questionMark.SetActive( true );
    }

    // 密かに置き場のクリックボタン
    public void KusuriDiscoverCallBack() {
        Time.timeScale = 1;
    }

    // 狐トラップ起動ボタン
    public void foxtrapButton() {
        //ゲーム開始前チェック
        if ( !_startGameMain ) {
            return;
        }

        SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.TIBETTO_SUNATORI );
        _foxImage.GetComponent<Button>().enabled = false;
        _fox.GetComponent<Animator>().Play( "foxattacktrap" );
    }


    // Update is called once per frame
    private void Update() {

        if ( _startGameMain ) {

            // 透明キャラ生成までの秒数
            _enemyCreateWaitTime += Time.deltaTime;
            // The threshold is twice the rate, and the rate shrinks by 7.5% each time the
            // threshold is passed: 2.0 s, then 1.85 s, then about 1.71 s.
            if ( _enemyCreateWaitTime > ( 2 * _createEnemyRateTime ) ) {
                _createEnemyRateTime = _createEnemyRateTime * 0.925f;
                // 増えすぎ防止
                if ( _enemyObjectList.Count < 100 ) {
                    _enemyCreateWaitTime = 0;

                    // 透明キャラを生成
                    GameObject go = GameObject.Instantiate( _enemyObjectPrefab );
                    go.SetActive( true );
                    go.transform.SetParent( _enemyObjectsTransform, true );
                    go.transform.localPosition = new Vector3( Random.Range( -350, 350 ), Random.Range( -650, 650 ), 0 );
                    _enemyObjectList.Add( go );
                }
            }

            _gameElapsedTime += Time.deltaTime;
            // This counts 30 seconds of unpaused play. GameOver also clears the flag, so this
            // fires once.
            if ( _gameElapsedTime > 30f ) {
                _startGameMain = false;
                GameOver();
            }
            if ( _enemyKillCount > 5 && _dragDiscovered ) {
                _woman.SetActive( true );
            }

        }

    }

    //説明画面閉じる
    public void CloseDescription() {
        Destroy( _descriptionObject );
        _tutorial.SetActive( true );
    }

    public void SetTutorial( bool flag ) {
        _tutorial.SetActive( flag );
    }

    //マツイ画面再スタート
    public void TutorialPanel() {
        _tutorial.SetActive( false );
        // This is the only place that sets _startGameMain to true, and it hides the tutorial at
        // the same moment.
        _startGameMain = true;
    }
}
