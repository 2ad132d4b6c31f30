/*
 * Shows an AdStir rewarded video for a single spot and reports to one caller whether the viewer
 * earned the reward. Start registers the plugin handlers and requests the first load. Success sets
 * the loaded flag, and Update combines it each frame with the plugin's CanShow into _prepareOK.
 * ShowVideoWithCallback stores a one-shot callback, which the complete, cancel and close handlers
 * fire before asking for the next load.
 */
using UnityEngine;
using AdStirPluginForUnity;

public class AdStirVideoHelper : MonoBehaviour {
    private const string media = "MEDIA-XXXXXXXX";
    private const int spot = 1;
    private bool loaded;
    public bool _prepareOK = false;
    public delegate void FinishedAdstirVideoWithStatus(bool isRewarded);
    public FinishedAdstirVideoWithStatus callback;

bool paused, initialized;

    void Start() {
        // Awakeを使うとAndroidの場合エラーになったので、Startに記述を移しました
        AdstirInitialize();
    }

    public void Update() {
// The first frame after a pause is the resume.
if (paused) {
  Debug.Log("AndroidResume.");
  paused = false;
  if (initialized) {
    AdstirVideoReward.AndroidResume();
  }
}

      // Recomputed every frame, so it is true only while a load succeeded and the plugin still
      // reports the spot showable.
      if (loaded && AdstirVideoReward.CanShow(spot)) _prepareOK = true;
     else _prepareOK = false;
    }
    
    public void OnApplicationPause(bool pauseStatus)
    {
      if (!pauseStatus) return;
        Debug.Log("AndroidPause.");
      paused = true;
      if (initialized) {
        AdstirVideoReward.AndroidPause();
      }
    }

    void AdstirInitialize() {
      AdstirVideoReward.Init(media, new int[]{spot});
      AdstirVideoReward.OnLoad = OnLoad;
      AdstirVideoReward.OnFailToLoad = OnFailToLoad;
      AdstirVideoReward.OnComplete = OnComplete;
      AdstirVideoReward.OnCancel = OnCancel;
      AdstirVideoReward.OnClose = OnClose;
      initialized = true;
      Load();
    }

    public void Load() {
      if (!loaded) AdstirVideoReward.Load(spot);
    }

    public void OnLoad(int spot) {
      AdmobLog.Log("Loaded.");
      loaded = true;
    }  
    public void OnFailToLoad(int spot) {
    AdmobLog.Log("Failed to load.");
    	loaded = false;
    	Load();
    }
    public void OnComplete(int spot) {
        AdmobLog.Log("Rewarded");
    	TriggerCallback(true);
        loaded = false;
    	Load();
    }
    public void OnCancel(int spot) {
    AdmobLog.Log("Canceld.");
    	TriggerCallback(false);
      loaded = false;
    	Load();
    }
    public void OnClose(int spot) {
      AdmobLog.Log("Interstitial Closed.");
    	TriggerCallback(false);
      Load();
    }

    /// <summary>
    /// Clearing after firing means a complete followed by a close reports once, with true.
    /// </summary>
    private void TriggerCallback(bool isRewarded) {
        if(callback != null) {
            callback(isRewarded);
        }
        callback = null;
    }

    //ビデオの表示
    public void ShowVideoWithCallback(FinishedAdstirVideoWithStatus callback) {
        this.callback = callback;
        if(loaded) {
            AdstirVideoReward.Show(spot);
        }
    }
}
