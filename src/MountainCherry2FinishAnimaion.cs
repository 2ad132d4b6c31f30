using UnityEngine;

// 山さくらステージ2のクリア、ゲームオーバー演出アニメーションMonoBehaviour
public class MountainCherry2FinishAnimaion : MonoBehaviour {
    /// <summary>
    /// ゲームオーバー処理を呼び出す
    /// </summary>
    public void GameOver() {
        // These methods are called from animation events in the stage 2 finish clips.
        StageFinishManager.Instance.Init( false );
    }

    /// <summary>
    /// クリア処理を呼び出す
    /// </summary>
    public void Clear() {
        StageFinishManager.Instance.Init( true );
    }

    public void VictorySound() {
        SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.VICTORY );
        // VICTORY and VICTORY_2 play on separate channels.
        SoundManager.Instance.PlaySE2( (int)SoundManager.SE_ID.VICTORY_2 );
    }
    public void Shatter() {
        SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.SHATTER );
    }
}
