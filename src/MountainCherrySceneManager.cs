/*
 * Runs the mountain cherry stage, where the player chooses a place in a car. The front door, back
 * door and trunk set _select and open a confirmation popup, and SelectPopupOK then runs
 * StartResultButton, which sets result textures and plays the clear or game-over animation on the
 * finish object. With _stageNo 1 the trunk is the winning choice. Otherwise the trunk only plays a
 * trap, and the stage is cleared only when both characters wear the fox heads placed by the drag
 * pieces. Update flips _kamihubuki every half second.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using uTools;

// 山さくらステージMonoBehaviour
public class MountainCherrySceneManager : SingletonMonoBehaviour<MountainCherrySceneManager> {

    // 今回のヒント枚数
    public static int _hintNum;

    public static int _hintNum2;

    // 遊びなら 1 上級なら 2
    public static int _stageNo = 1;

    // static
    //初回チュートリアルスキップ
    public static bool _skipOpening;

    // Inspectorから各オブジェクトを割り当て

    // オープニング演出
    [SerializeField]
    private GameObject _openingObject;

    // ゲームスタート・煽りアニメーションオブジェクト
    [SerializeField]
    private GameObject _trapAnimationObject;

    // ゲームクリアに再生するアニメーションオブジェクト
    [SerializeField]
    private GameObject _clearImageObject;

    // ゲームオーバーに再生するアニメーションオブジェクト
    [SerializeField]
    private GameObject _gameOverImageObject;

    [SerializeField]
    private GameObject _carObject;

    // 車のバックグラウンド画像を引き出すための配列
    [SerializeField]
    private List<Texture> _carTextureList;

    // リザルト車のバックグラウンド画像を引き出すための配列
    [SerializeField]
    private List<Texture> _finishCarTextureList;

    // リザルトオブジェクト
    [SerializeField]
    private GameObject _finishCarObject;

    // リザルト写真のバックグラウンド画像を引き出すための配列
    [SerializeField]
    private List<Texture> _finishScoopPhotoTextureList;

    //リザルトの写真オブジェクト
    [SerializeField]
    private GameObject _finishScoopPhotoObject;

    //リザルト新聞オブジェクト
    [SerializeField]
    private GameObject _finishScoopNewsPaperObject;

    // リザルトの新聞のバックグラウンド画像を引き出すための配列
    [SerializeField]
    private List<Texture> _finishScoopNewsPaperTextureList;

    //　選択状態を判定する
    private int _select;

    //つねを見つけたときに使う
    [SerializeField]
    private GameObject _foxCollision;

    //つねを見つけたときに使う
    [SerializeField]
    private GameObject _foxCollision2;

    //つね取得演出おぶじぇくと
    [SerializeField]
    private GameObject _foxItemObject;

    //つね取得演出おぶじぇくと
    [SerializeField]
    private GameObject _foxItemObject2;

    //車を押した時の確認ポップアップ
    [SerializeField]
    private GameObject _SelectConfirmPopup;

    [SerializeField]
    private Text _SelectConfirmPopupTitle;

    [SerializeField]
    private Text _SelectConfirmPopupDescription;

    //遊びなら _lawyerHeadFox
    private bool _lawyerHeadFox = false;

    //遊びなら _playerHeadFox
    private bool _playerHeadFox = false;

    [SerializeField]
    private GameObject _lawyerObject;

    [SerializeField]
    private GameObject _playerObject;

    [SerializeField]
    private GameObject _stage2FinishObject;

    [SerializeField]
    private GameObject _blackFadePanel;

    [SerializeField]
    private GameObject _tutorial;

    // セピア物体入手
    [SerializeField]
    private GameObject _tibettoGetPopup;

    //背景の髪吹雪
    [SerializeField]
    private GameObject _kamihubuki;
    /// <summary>
    /// Time since the last flip of _kamihubuki; Update resets it every half second.
    /// </summary>
    private float _kamihubukiTime = 0;


    // Publicメソッド

    // 弁護士に狐の頭をつける
    public void SetLawyerHeadFox() {
        _lawyerHeadFox = true;
        // Child 0 of the lawyer is the fox head that StartResultButton checks on the harder stage;
        // the flag feeds FinishImagePatternCheck.
        _lawyerObject.transform.GetChild( 0 ).gameObject.SetActive( true );
    }
    // プレイヤーに狐の頭をつける
    public void SetPlayerHeadFox() {
        _playerHeadFox = true;
        // Same as for the lawyer: child 0 shows the head and the flag records it.
        _playerObject.transform.GetChild( 0 ).gameObject.SetActive( true );
    }

    // チュートリアルを閉じる
    public void TutorialPanel() {
        _tutorial.SetActive( false );
    }

    // セピア物体入手時のコールバック
    public void GetTibettoOpen() {
        _tibettoGetPopup.SetActive( true );
    }
    public void GetTibettoClose() {
        _tibettoGetPopup.SetActive( false );
    }

    // 上吹雪ON/OFF
    public void SetKamihubuki(bool flag ) {
        _kamihubuki.SetActive( flag );
    }

    // Unityから自動呼出しされるメソッド（变名厳禁）
    // Start is called before the first frame update
    private void Start() {

        GameSceneHeaderManager.Instance.SetStageTitle( SceneConstants.MOUNTAIN_CHERRY_TITLE );

        //BGM
        SoundManager.Instance.PlayBGM( (int)SoundManager.SOUND_ID.DOTABATA );

        // _skipOpening is static and survives reloads. Only the first load plays the opening;
        // later loads run OpeningAnimationEnd at once and then hide the tutorial it just showed.
        if ( _skipOpening ) {
            OpeningAnimationEnd();
            _tutorial.SetActive( false );
        }

        else {
            _openingObject.SetActive( true );
            _skipOpening = true;
        }
    }

    /// <summary>
    /// オープニングアニメーションが終わったら呼ばれる
    /// </summary>
    public void OpeningAnimationEnd() {
        _openingObject.SetActive( false );
        // The black panel fades through its TweenAlpha and is destroyed two seconds later.
        _blackFadePanel.GetComponent<TweenAlpha>().enabled = true;
        _blackFadePanel.GetComponent<TweenAlpha>().Play( true );
        Destroy( _blackFadePanel, 2f );
        _tutorial.SetActive( true );
    }


    // 正面ドアを押されたらの挙動
    public void FrontDoor() {
        // The _carTextureList index matches _select (1 front, 2 back, 3 trunk), so the list needs
        // at least four entries.
        _carObject.GetComponent<RawImage>().texture = _carTextureList[1];
        _select = 1;
        SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.OPEN_DOOR );
        SelectConfirmPopupOpen();
    }

    // 後部席ドアを押されたらの挙動
    public void BackDoor() {
        _carObject.GetComponent<RawImage>().texture = _carTextureList[2];
        _select = 2;
        SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.OPEN_DOOR );
        SelectConfirmPopupOpen();
    }

    // トランクを押されたらの挙動
    public void TrunkDoor() {

        //初級者向け
        if ( _stageNo == 1 ) {
            _carObject.GetComponent<RawImage>().texture = _carTextureList[3];
            _select = 3;
            SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.OPEN_DOOR );
            SelectConfirmPopupOpen();
        }
        //　煽り
        else {
            // On the harder stage the trunk neither sets _select nor opens the popup, so an
            // earlier door choice stays in effect.
            SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.TIBETTO_SUNATORI );
            _carObject.GetComponent<RawImage>().texture = _carTextureList[3];
            // Plays trapfox on the trap animation object, with the same trunk car texture the easy
            // stage uses.
            _trapAnimationObject.GetComponent<Animator>().Play( "trapfox" );
        }
    }

    // 第一のトラップ
    public void TrapFox() {
        SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.KICK );
        // Switches on the position and rotation tweens of both characters for the kick.
        _playerObject.GetComponent<TweenPosition>().enabled = true;
        _playerObject.GetComponent<TweenRotation>().enabled = true;
        _lawyerObject.GetComponent<TweenPosition>().enabled = true;
        _lawyerObject.GetComponent<TweenRotation>().enabled = true;
    }

    public void StartResultButton() {
        SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.ENTER );
        //初級者向け続行
        if ( _stageNo == 1 ) {

            //トランクでの挙動
            if ( _select == 3 ) {
                // On the easy stage only the trunk (_select 3) leads to the clear animation.
                // Front, back, or no choice at all (_select 0) lead to game over.
                _stage2FinishObject.SetActive( true );
                _stage2FinishObject.GetComponent<Animator>().Play( "MountainCherry2Clear" );
                //トランク背景にかえる
                _finishCarObject.GetComponent<RawImage>().texture = _finishCarTextureList[2];
            }
            // 助手席 or 後部座席
            else {

                // 後部座席
                if ( _select == 2 ) {
                    {
                        _finishCarObject.GetComponent<RawImage>().texture = _finishCarTextureList[1];
                        _finishScoopPhotoObject.GetComponent<RawImage>().texture = _finishScoopPhotoTextureList[1];
                    }

                }
                else {
                    // _select 1, or 0 when nothing was chosen, uses the first car and photo
                    // textures.
                    _finishCarObject.GetComponent<RawImage>().texture = _finishCarTextureList[0];
                    _finishScoopPhotoObject.GetComponent<RawImage>().texture = _finishScoopPhotoTextureList[0];
                }


                // リザルト処理
                _stage2FinishObject.SetActive( true );
                // The front and back seat both end here with the game-over animation, differing
                // only in their result textures.
                _stage2FinishObject.GetComponent<Animator>().Play( "MountainCherry2GameOver" );
            }
        }
        //上級者向け
        else {

            // 両方に狐の頭をつけていればクリア
            FinishImagePatternCheck();
            // Textures are chosen first, then the result is judged from the heads' active state
            // rather than the flags. SetLawyerHeadFox and SetPlayerHeadFox set both together.
            if ( _lawyerObject.transform.GetChild( 0 ).gameObject.activeSelf &&
                            _playerObject.transform.GetChild( 0 ).gameObject.activeSelf ) {

                _stage2FinishObject.SetActive( true );
                _stage2FinishObject.GetComponent<Animator>().Play( "MountainCherry2Clear" );
            }
            else {
                _stage2FinishObject.SetActive( true );
                _stage2FinishObject.GetComponent<Animator>().Play( "MountainCherry2GameOver" );
            }
        }

    }

    /// <summary>
    /// When _select is 1 or 2, exactly one of the eight conditions matches, chosen by the two
    /// fox-head flags. With _select 0 or 3 none match and the earlier textures stay. For example,
    /// lawyer head only with the back seat gives car 5, photo 0 and newspaper 0. The indexes used
    /// need at least eight car, six photo and two newspaper textures.
    /// </summary>
    public void FinishImagePatternCheck() {
        // 両方レジ ＋　助手席だった場合
        if ( _playerHeadFox && _lawyerHeadFox && _select == 1 ) {
            _finishCarObject.GetComponent<RawImage>().texture = _finishCarTextureList[7];
            _finishScoopNewsPaperObject.GetComponent<RawImage>().texture = _finishScoopNewsPaperTextureList[1];

        }
        // 男性だけレジ ＋　助手席だった場合
        if ( !_playerHeadFox && _lawyerHeadFox && _select == 1 ) {
            _finishCarObject.GetComponent<RawImage>().texture = _finishCarTextureList[1];
            _finishScoopPhotoObject.GetComponent<RawImage>().texture = _finishScoopPhotoTextureList[3];
            _finishScoopNewsPaperObject.GetComponent<RawImage>().texture = _finishScoopNewsPaperTextureList[0];
        }
        // 女性だけレジ ＋　助手席だった場合
        if ( _playerHeadFox && !_lawyerHeadFox && _select == 1 ) {
            _finishCarObject.GetComponent<RawImage>().texture = _finishCarTextureList[2];
            _finishScoopPhotoObject.GetComponent<RawImage>().texture = _finishScoopPhotoTextureList[4];
        }
        // どちらもレジに並ばず ＋　助手席だった場合
        if ( !_playerHeadFox && !_lawyerHeadFox && _select == 1 ) {
            _finishCarObject.GetComponent<RawImage>().texture = _finishCarTextureList[0];
            _finishScoopPhotoObject.GetComponent<RawImage>().texture = _finishScoopPhotoTextureList[5];
        }

        // ここから後部座席に乗ってた場合

        // 両方レジ
        if ( _playerHeadFox && _lawyerHeadFox && _select == 2 ) {
            _finishCarObject.GetComponent<RawImage>().texture = _finishCarTextureList[6];
        }
        // 男性だけレジ ＋　後部座席だった場合
        if ( !_playerHeadFox && _lawyerHeadFox && _select == 2 ) {
            _finishCarObject.GetComponent<RawImage>().texture = _finishCarTextureList[5];
            _finishScoopPhotoObject.GetComponent<RawImage>().texture = _finishScoopPhotoTextureList[0];
            _finishScoopNewsPaperObject.GetComponent<RawImage>().texture = _finishScoopNewsPaperTextureList[0];
        }
        // 女性だけレジ ＋　後部座席だった場合
        if ( _playerHeadFox && !_lawyerHeadFox && _select == 2 ) {
            _finishCarObject.GetComponent<RawImage>().texture = _finishCarTextureList[4];
            _finishScoopPhotoObject.GetComponent<RawImage>().texture = _finishScoopPhotoTextureList[2];
            _finishScoopNewsPaperObject.GetComponent<RawImage>().texture = _finishScoopNewsPaperTextureList[1];

        }
        // どちらもレジに並ばず ＋　後部座席だった場合
        if ( !_playerHeadFox && !_lawyerHeadFox && _select == 2 ) {
            _finishCarObject.GetComponent<RawImage>().texture = _finishCarTextureList[3];
            _finishScoopPhotoObject.GetComponent<RawImage>().texture = _finishScoopPhotoTextureList[1];
        }

        // Resizes the photo to the pixel size of whatever texture it now holds.
        _finishScoopPhotoObject.GetComponent<RawImage>().SetNativeSize();
    }

    // ゲームオーバーアニメーション呼び出し
    private void GameOverStartCallBack() {
        _gameOverImageObject.SetActive( true );
        // Listeners are cleared first so that repeated calls never run Lose more than once when
        // the fade ends.
        _gameOverImageObject.GetComponent<TweenAlpha>().onFinished.RemoveAllListeners();
        _gameOverImageObject.GetComponent<TweenAlpha>().onFinished.AddListener( Lose );
        _gameOverImageObject.GetComponent<TweenAlpha>().Play( true );
    }

    // ゲームクリアアニメーション呼び出し
    private void ClearStartCallBack() {
        _clearImageObject.SetActive( true );
        _clearImageObject.GetComponent<TweenAlpha>().onFinished.RemoveAllListeners();
        // Same pattern: the end of the fade calls Win once.
        _clearImageObject.GetComponent<TweenAlpha>().onFinished.AddListener( Win );
        _clearImageObject.GetComponent<TweenAlpha>().Play( true );
    }

    /// <summary>
    /// 勝利処理
    /// </summary>
    public void Win() {
        _clearImageObject.GetComponent<Animator>().speed = 100;
        // Speeds the clear image's Animator up a hundredfold before reporting the stage as
        // cleared.
        StageFinishManager.Instance.Init( true );
    }

    /// <summary>
    /// 敗北処理
    /// </summary>
    public void Lose() {
        // GameOverStartCallBack registers this to run when the game-over fade ends.
        StageFinishManager.Instance.Init( false );
    }


    // 選択したら確認ダイアログを発生させる
    public void SelectConfirmPopupOpen() {
        _SelectConfirmPopup.SetActive( true );
        // _select 0 matches no case, so the popup keeps whatever texts it last showed.
        switch ( _select ) {
            case 1:
                _SelectConfirmPopupTitle.text = "助手席";
                _SelectConfirmPopupDescription.text = "あえて堂々としてみる？";
                break;
            case 2:
                _SelectConfirmPopupTitle.text = "後部座席";
                _SelectConfirmPopupDescription.text = "後ろなら大丈夫かも";
                break;
            case 3:
                _SelectConfirmPopupTitle.text = "トランク";
                _SelectConfirmPopupDescription.text = "そこまでやるの？";
                break;
        }
    }

    // 選択が本当に正しいという確認の処理
    public void SelectPopupOK() {
        StartResultButton();
        _SelectConfirmPopup.SetActive( false );
    }

    // 選択肢に戻る処理
    public void SelectPopupCancel() {
        _SelectConfirmPopup.SetActive( false );
    }


    //見つけたの処理

    public void GetFoxDiscocer() {
        _foxCollision.GetComponent<Image>().enabled = false;
        // Hides the collision image and shows its child 0. GetFoxheadobject then hides the
        // collision object itself and shows the fox item.
        _foxCollision.transform.GetChild( 0 ).gameObject.SetActive( true );



    }

    public void GetFoxheadobject() {
        _foxCollision.SetActive( false );
        _foxItemObject.SetActive( true );
        // Reuses _tibettoGetPopup, the same popup that GetTibettoOpen shows and GetTibettoClose
        // hides.
        _tibettoGetPopup.SetActive( true );

    }

    // 二つ目見つけた
    public void GetFoxDiscocer2() {
        _foxCollision2.GetComponent<Image>().enabled = false;
        // Same two steps as the first find, for the second fox head.
        _foxCollision2.transform.GetChild( 0 ).gameObject.SetActive( true );
    }

    // 二つ目入手
    public void GetFoxheadobject2() {
        _foxCollision2.SetActive( false );
        _foxItemObject2.SetActive( true );
        _tibettoGetPopup.SetActive( true );
    }

    // 上吹雪
    private void Update() {
        // nullチェッくでnull処理されなければ_kamihubuki.activeSelfでtrueなら稼働する
        if ( _kamihubuki != null && _kamihubuki.activeSelf ) {
            _kamihubukiTime += Time.deltaTime;
            // After 0.5 s the x scale is negated, mirroring the image. For example, frames of 0.3
            // s and 0.3 s reach 0.6 and cause a flip, and the extra 0.1 s is dropped by the reset
            // to 0.
            if ( _kamihubukiTime >= 0.5f ) {
                _kamihubukiTime = 0;
                Vector3 tmpScale = _kamihubuki.transform.localScale;
                tmpScale.x *= -1;
                _kamihubuki.transform.localScale = tmpScale;
            }
        }
    }
}
