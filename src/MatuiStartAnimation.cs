/*
 * Animation event that destroys this opening object once its lines finish.
 */
using UnityEngine;

// マツイ演出開始時に再生されるアニメーションMonoBehaviour
public class MatuiStartAnimation : MonoBehaviour {
    /// <summary>
    /// オープニングセリフが終了した際に呼ばれる
    /// </summary>
    public void OpeningFinish() {
        Destroy( this.gameObject );
    }
}
