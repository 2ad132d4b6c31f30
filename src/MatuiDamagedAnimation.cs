/*
 * Animation events for the Matui attack: MatuiDamaged plays the kick sound and starts Matui's hit
 * tweens through MatuiSceneManager, and CallGameOver ends the stage as lost.
 */
using UnityEngine;

// マツイ襲撃時に発生するアニメーションにアタッチ
public class MatuiDamagedAnimation : MonoBehaviour {
    // アニメーションで再生されるメソッド
    /// <summary>
    /// マツイ襲撃
    /// </summary>
    public void MatuiDamaged() {
        SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.KICK );
        MatuiSceneManager.Instance.MatuiDamaged();
    }

    /// <summary>
    /// ゲームオーバー呼び出し
    /// </summary>
    public void CallGameOver() {
        MatuiSceneManager.Instance.GameOver();
    }
}
