using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// シングルトンによるクラスインスタンスの管理と提供を行うMonoBehaviourのベースクラスです。
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    private static object syncObj = new object(); //ロック用オブジェクト
    private static volatile T instance;            //volatileを付けて再代入の際の参照ミスがないように設定

    protected SingletonMonoBehaviour()
    {
    }

    /// <summary>
    /// Singleton用の静的メンバです。Get optionです。
    /// </summary>
    public static T Instance
    {
        get
        {
            // Once quitting has begun, return null so that late callers during teardown do not
            // create a fresh singleton object.
            if (applicationIsQuitting)
            {
                return null;
            }

            if (instance == null)
            {

                instance = FindObjectOfType<T>();


                // When several instances exist, the first one found is returned as is, and nothing
                // is created or destroyed.
                if (FindObjectsOfType<T>().Length > 1)
                {
                    return instance;
                }

                if (instance == null)
                {
                    // The lock only guards creating the object; the search above runs without it.
                    lock (syncObj)
                    {
                        // new instanceを作成
                        GameObject obj = new GameObject();

                        obj.name = typeof(T).ToString() + " (singleton)";

                        // A component created here has no inspector-assigned references, so any
                        // serialized fields on it stay unset.
                        instance = obj.AddComponent<T>();

                        //Sceneが変わっても破棄しないようにする。
                        DontDestroyOnLoad(obj);

                    }
                }
            }
            return instance;
        }
        private set
        {
            instance = value;
        }
    }

    private static bool applicationIsQuitting = false;

    /// <summary>
    /// 継承先で、OnDestroyメソッドをオーバーライドしてしまうと、正しく破棄できなくなります。
    /// </summary>
    void OnApplicationQuit()
    {
        // アプリケーション終了直前にinstanceをnullにする
        applicationIsQuitting = true;
    }

    /// <summary>
    /// Clearing the shared reference makes the next Instance access search the scene again.
    /// </summary>
    void OnDestroy()
    {
        // シーンが変わったタイミングで明示的にnullにする
        Instance = null;
    }
}


/// <summary>
/// サウンドマネージャー
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
    [SerializeField]
    private AudioSource _audioPlayerBGM;
    [SerializeField]
    private AudioSource _audioPlayerSE;
    [SerializeField]
    private AudioSource _audioPlayerSE2;
    [SerializeField]
    private List<AudioClip> _bgmList;
    [SerializeField]
    private List<AudioClip> _seList;

    // サウンドON/OFFフラグ
    private bool _SoundOnOff = true;


    /// <summary>
    /// Each value is used as an index into _bgmList, so the order must match the list order set in
    /// the inspector.
    /// </summary>
    public enum SOUND_ID
    {
        FANFARE = 0,
        JINGLE,
        BOTIBOTI,
        DOTABATA,
        HANNINNHA,
        HONWAKAPAPPA,
        BATTLE_VOICE
    }

    /// <summary>
    /// Each value is used as an index into _seList, so the order must match the list order set in
    /// the inspector.
    /// </summary>
    public enum SE_ID
    {
        HOKORI = 0,
        HOKORI2,
        KICK,
        KEY_BOARD,
        GAME_OVER,
        GAME_OVER2,
        SHATTER,
        SELECT,
        TIBETTO_SUNATORI,
        DRIVE,
        PUNCH,
        PIKOPIKO,
        KNOCK_DOWN,
        VICTORY,
        SPECIAL_SKILL,
        ENTER,
        CAR,
        OPEN_DOOR,
        VICTORY_2
    }

    /// <summary>
    /// Turning sound back on restarts the current BGM clip from the beginning; sound effects that
    /// were stopped are not resumed.
    /// </summary>
    public void SetSoundOnOff(bool flag)
    {
        _SoundOnOff = flag;
        if (_SoundOnOff)
        {
            // ONにしたときにBGMが停止していたら再生させる
            if (_audioPlayerBGM.clip != null)
            {
                _audioPlayerBGM.Play();
            }
        }
        else
        {
            // OFF時は全て停止する
            StopBGM();
            _audioPlayerSE.Stop();
            _audioPlayerSE2.Stop();
        }
    }

    public bool GetSoundOnOff()
    {
        return _SoundOnOff;
    }

    public void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    public void PlayBGM(int index)
    {
        // The clip is assigned even while sound is off, so a later SetSoundOnOff(true) plays it.
        // An index outside the list throws.
        _audioPlayerBGM.clip = _bgmList[index];
        if (_SoundOnOff)
        {
            _audioPlayerBGM.Play();
        }
    }
    public void PauseBGM()
    {
        _audioPlayerBGM.Pause();
    }
    public void StopBGM()
    {
        _audioPlayerBGM.Stop();
    }

    /// <summary>
    /// While sound is off, the clip is left unchanged.
    /// </summary>
    public void PlaySE(int index)
    {
        if (_SoundOnOff)
        {
            _audioPlayerSE.clip = _seList[index];
            _audioPlayerSE.Play();
        }
    }
    public void StopSE()
    {
        _audioPlayerSE.Stop();
    }

    /// <summary>
    /// A second source lets two effects play at once without cutting each other off.
    /// </summary>
    public void PlaySE2(int index)
    {
        if (_SoundOnOff)
        {
            _audioPlayerSE2.clip = _seList[index];
            _audioPlayerSE2.Play();
        }
    }

    public void StopSE2()
    {
        _audioPlayerSE2.Stop();
    }

    // スリープ/ホームボタン
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            // 一時停止した
        }
        else
        {
            // 起動してきた
        }
    }
}




public class StageFinishManager : SingletonMonoBehaviour<StageFinishManager>
{
    [SerializeField]
    private GameObject _reviewPanel;
    [SerializeField]
    private GameObject _active;
    [SerializeField]
    private GameObject _tweetButton;
    [SerializeField]
    private GameObject _win;
    [SerializeField]
    private GameObject _lose;
    [SerializeField]
    private GameObject _dummyObject;
    private bool _winOrLose;

    [SerializeField]
    private GameObject _backGroundObject;
    [SerializeField]
    private List<Texture> _backGroundTextureList;
    public void ReviewOpenURL() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.app.weeklyescape");
        SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(true);
    }
    public void ReviewPanelClose() {
        _reviewPanel.SetActive(false);
        SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(true);
    }
    public void SetActive(bool activeflag)
    {
        _active.SetActive(activeflag);
    }
    public void Init(bool win_or_lose) {
        // The game stays paused until InitAfter, RetryButton or StageSelectButton sets timeScale
        // back to 1.
        Time.timeScale = 0f;
        _winOrLose = win_or_lose;
        _dummyObject.GetComponent<uTools.TweenPosition>().enabled = true;
        // The win background is picked by the active scene name. Scenes not listed keep whatever
        // texture was set before.
        if (win_or_lose)
        {
            if (SceneManager.GetActiveScene().name == SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME)
            {
                _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[0];
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.INSTA_INOUE_SCENE_NAME)
            {
                _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[1];
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.MATUI_SCENE_NAME)
            {
                _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[2];
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.YASUMURA_SCENE_NAME)
            {
                _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[3];
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.SAKAGUTI_SCENE_NAME)
            {
                _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[4];
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME2)
            {
                _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[5];
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.TOYOTAGIIN_NAME)
            {
                _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[6];
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.AKIRA_SCENE_NAME)
            {
                _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[7];
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.INSTA_INOUE_SCENE_NAME && InstaInoueSceneManager._sceneVersion == 2)
            {
                _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[8];
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.ASKA_SCENE_NAME)
            {
                _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[9];
            }
            // The review panel is shown only on a win.
            _reviewPanel.SetActive(true);
        }
        else
        {
            _reviewPanel.SetActive(false);
            // Index 10 is the lose background, so the list needs at least 11 entries.
            _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[10];
        }
        SingletonMonoBehaviour<GameSceneHeaderManager>.Instance.SetToStageFinish();
        SingletonMonoBehaviour<AdmobBanner>.Instance.Show(false);
    }
    public void InitAfter() {
        Time.timeScale = 1f;
        if (_winOrLose)
        {
            SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(false);
            // For these three stages the review panel is hidden again and the rectangle banner is
            // shown instead.
            if (SceneManager.GetActiveScene().name == SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME) {
                _reviewPanel.SetActive(false);
                SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(true);
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.INSTA_INOUE_SCENE_NAME) {
                _reviewPanel.SetActive(false);
                SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(true);
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.MATUI_SCENE_NAME) {
                _reviewPanel.SetActive(false);
                SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(true);
            }
        }
        else {
            SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(true);
        }
        SingletonMonoBehaviour<GameSceneHeaderManager>.Instance.SetToFinishObjectHintPanel();
        if (_winOrLose)
        {
            // This goes through Instance rather than this; the two are the same unless a second
            // manager exists.
            SingletonMonoBehaviour<StageFinishManager>.Instance.ClearCountChange();
            _tweetButton.SetActive(true);
        }
        else
        {
            _tweetButton.SetActive(false);
            _lose.SetActive(true);
        }
        SetActive(true);
    }



    public void TweetButton()
    {
        GetComponent<TwitterShare>().Share();  
    }

    public void HintButton(){
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
        SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(false);
            SingletonMonoBehaviour<GameSceneHeaderManager>.Instance.HintSelectPanelOpen();
        }
        public void RetryButton(){
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
        SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(false);
            SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneManager.GetActiveScene().name);
            SingletonMonoBehaviour<AdmobBanner>.Instance.Show(true);
            Time.timeScale = 1f;
        }
        public void StageSelectButton(){
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
        SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(false);
        SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.STAGE_SELECT_SCENE_NAME);
            SingletonMonoBehaviour<AdmobBanner>.Instance.Show(true);
            Time.timeScale = 1f;
        }

        /// <summary>
        /// Each stage raises the count only once. The flag is read before it is set, so replaying a
        /// cleared stage changes nothing.
        /// </summary>
        public void ClearCountChange(){
            if (SceneManager.GetActiveScene().name == SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME)
            {
                if (PlayerPrefs.GetInt(SceneConstants.YAMASIO_CLEAR_FLAG, 0) == 0) {
                    ClearStageIncrement();
                }   
                PlayerPrefs.SetInt(SceneConstants.YAMASIO_CLEAR_FLAG, 1);
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.INSTA_INOUE_SCENE_NAME)
            {
                // This scene serves two stages, and _sceneVersion picks which clear flag applies.
                if (InstaInoueSceneManager._sceneVersion == 1)
                {
                    if (PlayerPrefs.GetInt(SceneConstants.INOUE_CLEAR_FLAG, 0) == 0) {
                        ClearStageIncrement();
                    }   
                    PlayerPrefs.SetInt(SceneConstants.INOUE_CLEAR_FLAG, 1);
                }
                else
                {
                    if (PlayerPrefs.GetInt(SceneConstants.INOUE2_CLEAR_FLAG, 0) == 0) {
                        ClearStageIncrement();
                    }   
                    PlayerPrefs.SetInt(SceneConstants.INOUE2_CLEAR_FLAG, 1);
                }
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.MATUI_SCENE_NAME)
            {
                if (PlayerPrefs.GetInt(SceneConstants.MATUI_CLEAR_FLAG, 0) == 0) {
                    ClearStageIncrement();
                }   
                PlayerPrefs.SetInt(SceneConstants.MATUI_CLEAR_FLAG, 1);
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.YASUMURA_SCENE_NAME)
            {
                if (PlayerPrefs.GetInt(SceneConstants.YASUMURA_CLEAR_FLAG, 0) == 0) {
                    ClearStageIncrement();
                }   
                PlayerPrefs.SetInt(SceneConstants.YASUMURA_CLEAR_FLAG, 1);
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.SAKAGUTI_SCENE_NAME)
            {
                if (PlayerPrefs.GetInt(SceneConstants.SAKAGUTI_CLEAR_FLAG, 0) == 0) {
                    ClearStageIncrement();
                }   
                PlayerPrefs.SetInt(SceneConstants.SAKAGUTI_CLEAR_FLAG, 1);
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.MOUNTAIN_CHERRY_SCENE_NAME2)
            {
                if (PlayerPrefs.GetInt(SceneConstants.YAMASIO2_CLEAR_FLAG, 0) == 0) {
                    ClearStageIncrement();
                }   
                PlayerPrefs.SetInt(SceneConstants.YAMASIO2_CLEAR_FLAG, 1);
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.TOYOTAGIIN_NAME)
            {
                if (PlayerPrefs.GetInt(SceneConstants.TOYODA_CLEAR_FLAG, 0) == 0) {
                    ClearStageIncrement();
                }   
                PlayerPrefs.SetInt(SceneConstants.TOYODA_CLEAR_FLAG, 1);
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.AKIRA_SCENE_NAME)
            {
                if (PlayerPrefs.GetInt(SceneConstants.AKIRA_CLEAR_FLAG, 0) == 0) {
                    ClearStageIncrement();
                }   
                PlayerPrefs.SetInt(SceneConstants.AKIRA_CLEAR_FLAG, 1);
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.ASKA_SCENE_NAME)
            {
                if (PlayerPrefs.GetInt(SceneConstants.ASKA_CLEAR_FLAG, 0) == 0) {
                    ClearStageIncrement();
                }   
                PlayerPrefs.SetInt(SceneConstants.ASKA_CLEAR_FLAG, 1);
            }
            // Without Save, the flags could be lost if the app is killed before PlayerPrefs writes
            // them on its own.
            PlayerPrefs.Save();
        }

        public void ClearStageIncrement() {
            // With no saved value, the count starts at 2. So the first clear stores 3, a clear at
            // 9 stores 10, and it never goes above 10.
            int clearCount = PlayerPrefs.GetInt(SceneConstants.CLEAR_COUNT, 2);
            clearCount++;
            if (clearCount > 10)
            {
                clearCount = 10;
            }
            PlayerPrefs.SetInt(SceneConstants.CLEAR_COUNT, clearCount);
        } 


    }





    /// <summary>
    /// ステージ開始マネージャ
    /// </summary>
    public class StageStartManager : SingletonMonoBehaviour<StageStartManager> {

        [SerializeField]
        private GameObject _titleTextObject;
        [SerializeField]
        private Text _titleText;
        /// <summary>
        /// ステージ開始シーンのタイトルをセットします
        /// </summary>
        /// <param name="stage_title">ステージタイトル</param>
        public void SetStageTitle(string stage_title) {
            _titleText.text = stage_title;
        }

        void Start() {
            
	    }
 
        /// <summary>
        /// ステージ開始演出開始コールバック
        /// </summary>
        public void StartAnimationCallBack() {
            // Listeners are cleared first so that repeated calls do not register the finish
            // callback more than once.
            _titleTextObject.GetComponent<uTools.TweenRect>().onFinished.RemoveAllListeners();
            _titleTextObject.GetComponent<uTools.TweenRect>().onFinished.AddListener(StartAnimationFinishCallBack);
            _titleTextObject.GetComponent<uTools.TweenRect>().PlayReverse();
        }

        /// <summary>
        /// ステージ開始演出終了コールバック
        /// </summary>
        public void StartAnimationFinishCallBack() {
            _titleTextObject.SetActive(false);
            // This hides the whole start overlay as well as the title.
            gameObject.SetActive(false);
        }

    }
/// <summary>
/// Tweet機能
/// </summary>
public class TwitterShare : MonoBehaviour {

    public void Share() {
        StartCoroutine(ShareScreenShot());
    }

    private IEnumerator ShareScreenShot() {
        string fileName = "screenshot.png";
        string imagePath = Application.persistentDataPath + "/" + fileName;
        // On mobile a relative file name is saved under persistentDataPath, which matches
        // imagePath. The capture happens at the end of the frame, hence the one-frame wait.
        Application.CaptureScreenshot(fileName);
        yield return null;

        string ShareText = string.Empty;
        // The upper bound is exclusive, so this gives 0, 1 or 2, one for each case below.
        int random_message = UnityEngine.Random.Range(0, 3);
        switch (random_message)
        {
            case 0:
                ShareText = "スクープスクープ！";
                break;
            case 1:
                ShareText = "なんだこのアプリｗｗｗ";
                break;
            case 2:
                ShareText = "やばいｗｗｗシュールすぎるｗｗｗ";
                break;
        }
        string sharptag = " #週刊雑誌からの脱出 ";
        ShareText += sharptag;
        string URL = "https://play.google.com/store/apps/details?id=com.app.weeklyescape";

        SocialConnector.SocialConnector.Share(ShareText,URL,imagePath);
    }
}
