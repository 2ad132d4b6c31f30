/*
 * Scene buttons: start loads at once, while game-over, back-to-top and retry hand their scene load
 * to an ad as its finish callback, so the scene changes only when that ad reports back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EventHandler : MonoBehaviour {

    public void StartButtonEvent() {
        Debug.Log("Start Button Event");
        SceneManager.LoadScene("GameScene");
    }

    public void GameOverButtonEvent() {
        Debug.Log("Game Over Button Event");
        AdmobInterstitial.Instance().ShowInterstitialWithFinishedCallback(
            delegate () {
                SceneManager.LoadScene("GameOverScene");
            }
        );
    }

    public void TopBackButtonEvent() {
        Debug.Log("Top Back Button Event");
        AdmobInterstitial.Instance().ShowInterstitialWithFinishedCallback(
            delegate () {
                SceneManager.LoadScene("TopScene");
            }
        );
    }

    public void GameRetryButtonEvent() {
        //広告を見たらシーン遷移
        AdmobRewardVideo.Instance().ShowVideoWithCallback(
            delegate(bool isRewared) {
                // The reward flag is ignored, so the retry happens whether or not the reward was
                // earned.
                SceneManager.LoadScene("GameScene");
            }
        );
    }
}
