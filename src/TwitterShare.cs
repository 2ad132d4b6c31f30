/*
 * Share starts a coroutine that captures the screen to a file, waits one frame, then picks one of
 * three messages at random, appends a tag and passes the text, a store address and the image path
 * to SocialConnector.
 */
using UnityEngine;
using System.Collections;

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
        Application.CaptureScreenshot(fileName);
        // The capture is written asynchronously, so one frame passes before the file path is
        // handed on.
        yield return null;

        string ShareText = string.Empty;
        // Range with int bounds excludes the upper one, so only 0, 1 or 2 come back and every case
        // is covered.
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
