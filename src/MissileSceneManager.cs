/*
 * Runs the two-screen missile stage. On the first screen, StartButton checks the left-to-right
 * order of the three items and opens either the next-screen panel or the game-over panel, and
 * NextStage swaps the screens. The second screen counts down 60 seconds in Update and needs 15
 * calls to CollisionTap to show the clear panel. StageFinishManager receives the result.
 */
using UnityEngine;
using uTools;
using UnityEngine.UI;

// ミサイル画面を管理するManager
public class MissileSceneManager : SingletonMonoBehaviour<MissileSceneManager> {

    // Unity上でアタッチするオブジェクト・コンポーネント
    [SerializeField]
    private GameObject _stage1;

    [SerializeField]
    private GameObject _stage2;

    [SerializeField]
    private GameObject _trump;

    [SerializeField]
    private GameObject _superMan;

    [SerializeField]
    private GameObject _untiMissile;

    [SerializeField]
    private GameObject _gameOver;

    [SerializeField]
    private GameObject _nextStage;

    [SerializeField]
    private GameObject _clear;

    [SerializeField]
    private Text _timeText;

    private int _tapCount = 15;

    private float _timelimit = 60f;

    #region Unityにより自動的に呼び出されるメソッド（変名しないこと）

    // Start is called before the first frame update
    private void Start() {
        StageStartManager.Instance.SetStageTitle( "ミサイル" );
    }

    // Update is called once per frame
    private void Update() {
        if ( _stage2.activeSelf ) {
            //タイムリミット減らす
            _timelimit -= Time.deltaTime;

            //秒数が0になったらゲームオーバーにする
            if ( _timelimit <= 0f ) {
                // Clamped so the display below shows 0, not a negative number. Otherwise the cast
                // truncates, so 12.7 seconds left shows as 12.
                _timelimit = 0;
                // The loss is reported once; the manager then stops, and the timer with it.
                StageFinishManager.Instance.Init( false );
                enabled = false;
            }

            //秒数を表示
            _timeText.text = ( (int)_timelimit ).ToString();
        }
    }

    #endregion

    // ゲーム中に呼び出されるメソッド

    // 画面関連
    // 発射ボタンを呼び出す
    public void StartButton() {
        // 左からスーパーマン、トランプ、ミサイルの順に並んでいたら次の画面遷移
        if ( _untiMissile.transform.localPosition.x > _trump.transform.localPosition.x ) {
            // Both checks are strict, so the local x order must be superman < trump < untimissile.
            // Equal positions fail and fall through to game over.
            if ( _trump.transform.localPosition.x > _superMan.transform.localPosition.x ) {
                _nextStage.SetActive( true );
                return;
            }
        }

        _gameOver.SetActive( true );
        return;
    }

    public void GameOver() {
        StageFinishManager.Instance.Init( false );
    }

    // 画面二に遷移
    public void NextStage() {
        _stage1.SetActive( false );
        _stage2.SetActive( true );
        _nextStage.SetActive( false );
    }

    //クリア
    public void Clear() {
        StageFinishManager.Instance.Init( true );
        // Disabling the manager stops Update and freezes the timer, so a later timeout cannot also
        // report a loss.
        enabled = false;
    }

    //タップされたら残り回数が一つ減る
    public void CollisionTap() {
        _tapCount--;
        if ( _tapCount <= 0 ) {
            _clear.SetActive( true );
        }
    }
}
