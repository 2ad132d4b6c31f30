using UnityEngine;

// マツイ画面に表示されるほこりオブジェクトにアタッチ
public class MatuiSceneHokoriChara : MonoBehaviour {

    // 残りのタップ回数
    private int _tapCount = 4;

    /// <summary>
    /// Each dust creature needs four taps. Taps 1 to 3 play the hurt animation and HOKORI. The
    /// fourth tap plays HOKORI2 and removes the creature.
    /// </summary>
    public void TapReaction() {
        // シーンが始まっていなかったら終了
        if ( !MatuiSceneManager.Instance._startGameMain ) {
            // Taps before play starts or after it ends are ignored, so they don't use up the
            // count.
            return;
        }

        // タップされたらカウントを減らす
        _tapCount--;

        // カウントが0になったら削除
        if ( _tapCount <= 0 ) {
            SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.HOKORI2 );
            // The manager counts the kill and destroys this object, so nothing on this component
            // should run after this call.
            MatuiSceneManager.Instance.HokoriCharaDelete( this.gameObject );
        }
        // カウントが1以上なら被ダメアニメーションを再生
        else {
            SoundManager.Instance.PlaySE( (int)SoundManager.SE_ID.HOKORI );
            this.GetComponent<Animator>().Play( "matuihokori" );
        }
    }
}
