/*
 * Shows the end-of-stage screen in two steps. Init freezes time, remembers win or loss, enables a
 * tween on a dummy object, picks a background texture by active scene name and hides the banner
 * ad. InitAfter then restores time, sets banner and review panel visibility, and shows the tweet
 * button or the lose object. On a win it also records the stage clear in PlayerPrefs, counting
 * each stage once. The button handlers play a select sound, hide the rectangle banner, and then
 * either change scene or open hints.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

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
    /// <summary>
    /// Set by Init and read later by InitAfter, so InitAfter depends on Init having run first.
    /// </summary>
    private bool _winOrLose;

    [SerializeField]
    private GameObject _backGroundObject;
    /// <summary>
    /// Indices 0 to 9 hold winning backgrounds per scene and a loss reads index 10, so the list
    /// needs at least eleven entries.
    /// </summary>
    [SerializeField]
    private List<Texture> _backGroundTextureList;
    /// <summary>
    /// Opens the store page for a review and shows the rectangle banner again.
    /// </summary>
    public void ReviewOpenURL() {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.app.weeklyescape");
        SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(true);
    }
    /// <summary>
    /// Dismissing the review panel also brings back the rectangle banner.
    /// </summary>
    public void ReviewPanelClose() {
        _reviewPanel.SetActive(false);
        SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(true);
    }
    /// <summary>
    /// Toggles the _active object; InitAfter calls this with true as its last step.
    /// </summary>
    public void SetActive(bool activeflag)
    {
        _active.SetActive(activeflag);
    }
    public void Init(bool win_or_lose) {
        // A time scale of 0 pauses scaled-time updates while the finish screen is up; InitAfter
        // and the retry and stage select buttons set it back to 1.
        Time.timeScale = 0f;
        _winOrLose = win_or_lose;
        _dummyObject.GetComponent<uTools.TweenPosition>().enabled = true;
        if (win_or_lose)
        {
            // These are independent ifs, not else-if, so a later match overwrites an earlier
            // texture; a scene name with no match keeps whatever texture the background already
            // had.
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
            // The same scene has already matched the check that set index 1; for _sceneVersion 2
            // this later check replaces it with index 8.
            if (SceneManager.GetActiveScene().name == SceneConstants.INSTA_INOUE_SCENE_NAME && InstaInoueSceneManager._sceneVersion == 2)
            {
                _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[8];
            }
            if (SceneManager.GetActiveScene().name == SceneConstants.ASKA_SCENE_NAME)
            {
                _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[9];
            }
            // The review panel is shown only on a win; InitAfter hides it again for three of the
            // scenes.
            _reviewPanel.SetActive(true);
        }
        else
        {
            _reviewPanel.SetActive(false);
            // Every loss uses the same background, index 10, whatever the scene.
            _backGroundObject.GetComponent<RawImage>().texture = _backGroundTextureList[10];
        }
        // Header and banner updates run for both outcomes.
        SingletonMonoBehaviour<GameSceneHeaderManager>.Instance.SetToStageFinish();
        SingletonMonoBehaviour<AdmobBanner>.Instance.Show(false);
    }
    public void InitAfter() {
        // Undoes the pause set by Init.
        Time.timeScale = 1f;
        if (_winOrLose)
        {
            // On a win the rectangle banner is hidden by default, but for the three scenes below
            // the review panel is closed and the banner shown instead.
            SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(false);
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
        // Clear progress is recorded only on a win, so a loss never changes PlayerPrefs here.
        if (_winOrLose)
        {
            SingletonMonoBehaviour<StageFinishManager>.Instance.ClearCountChange();
            _tweetButton.SetActive(true);
        }
        else
        {
            _tweetButton.SetActive(false);
            _lose.SetActive(true);
        }
        // Makes the _active object visible once the outcome-specific objects are set.
        SetActive(true);
    }



    public void TweetButton()
    {
        // Expects a TwitterShare component on the same GameObject as this manager.
        GetComponent<TwitterShare>().Share();  
    }

    public void HintButton(){
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
        // Hides the rectangle banner before opening the hint select panel.
        SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(false);
            SingletonMonoBehaviour<GameSceneHeaderManager>.Instance.HintSelectPanelOpen();
        }
        public void RetryButton(){
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
        SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(false);
            // Reloads the active scene by name to retry the same stage; the time scale is restored
            // because Init left it at 0.
            SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneManager.GetActiveScene().name);
            SingletonMonoBehaviour<AdmobBanner>.Instance.Show(true);
            Time.timeScale = 1f;
        }
        public void StageSelectButton(){
        SingletonMonoBehaviour<SoundManager>.Instance.PlaySE((int)SoundManager.SE_ID.SELECT);
        SingletonMonoBehaviour<AdmobRectBanner>.Instance.SetShow(false);
        // Works like retry but moves to the stage select scene instead.
        SingletonMonoBehaviour<SceneTransitionManager>.Instance.SceneMove(SceneConstants.STAGE_SELECT_SCENE_NAME);
            SingletonMonoBehaviour<AdmobBanner>.Instance.Show(true);
            Time.timeScale = 1f;
        }

        /// <summary>
        /// Bumps the clear count only when the active scene's flag is still 0, then sets it to 1,
        /// so clearing a stage again adds nothing. For example, a first clear reads 0, increments,
        /// and writes 1; a second clear reads 1 and skips the increment.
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
                // This scene keeps separate flags for _sceneVersion 1 and any other version, so
                // each version counts as its own clear.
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
            // Writes the changed flags and count to storage in one call.
            PlayerPrefs.Save();
        }

        public void ClearStageIncrement() {
            // A missing count starts at 2, so the first recorded clear gives 3; the value is
            // capped at 10, so a count of 10 stays 10.
            int clearCount = PlayerPrefs.GetInt(SceneConstants.CLEAR_COUNT, 2);
            clearCount++;
            if (clearCount > 10)
            {
                clearCount = 10;
            }
            PlayerPrefs.SetInt(SceneConstants.CLEAR_COUNT, clearCount);
        } 


    }
