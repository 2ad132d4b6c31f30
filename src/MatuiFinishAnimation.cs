/*
 * Animation event that reports the Matui stage as cleared to StageFinishManager.
 */
using UnityEngine;

// マツイのクリア、ゲームオーバー演出アニメーションMonoBehaviour
public class MatuiFinishAnimation : MonoBehaviour {
    /// <summary>
    /// クリア処理を呼び出す
    /// </summary>
    public void Clear() {
        StageFinishManager.Instance.Init( true );
    }
}
