/*
 * Tracks whether any collider overlaps this 2D trigger and which one last entered it. TapCheck
 * puts a slide panel into its destroy spin, then gives the hit object a Rigidbody2D with an
 * impulse of (1150, 150) and disables its BoxCollider2D so it flies off.
 */
using UnityEngine;

/// <summary>
/// タップ時判定用の当たり判定クラス
/// </summary>
public class TimingTapCollision : MonoBehaviour
{

    [SerializeField]
    private GameObject _tapObject;

    private bool _nowTapTiming;

    /// <summary>
    /// 衝突中のオブジェクト
    /// </summary>
    private GameObject _nowCollisionObject;

    /// <summary>
    /// 検地中の物のTriggerを返す
    /// </summary>
    /// <returns></returns>
    public bool GetTapTimingFlag()
    {
        return _nowTapTiming;
    }

    //オブジェクトが接触を行った瞬間
    private void OnTriggerEnter2D(Collider2D other)
    {
        _nowTapTiming = true;
        _nowCollisionObject = other.gameObject;
    }

    //このオブジェクトがほかのオブジェクトと接触している間
    private void OnTriggerStay2D(Collider2D other)
    {
        _nowTapTiming = true;
    }

    //オブジェクトと接触が終了した瞬間
    private void OnTriggerExit2D(Collider2D other)
    {
        _nowTapTiming = false;
        // Any exit clears both fields, so if two objects overlap and one leaves, a tap misses the
        // one still inside until its next Enter.
        _nowCollisionObject = null;
    }

    //タップ時の当たり判定チェック用
    public void TapCheck()
    {
        //ぶつかったオブジェクトが存在する場合
        if (_nowCollisionObject != null)
        {
            //ぶつかったオブジェクトがスライドパネルの場合
            if (_nowCollisionObject.GetComponent<SlideCollisionPanel>() != null)
            {
                //スライドパネルを削除する
                _nowCollisionObject.GetComponent<SlideCollisionPanel>().DestroyOrder();
            }
            //吹っ飛んでいくような処理
            _nowCollisionObject.AddComponent<Rigidbody2D>();
            // Both tapped slide panels and other objects get the impulse, and each needs a
            // BoxCollider2D for the next line.
            _nowCollisionObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(1150, 150), ForceMode2D.Impulse);
            _nowCollisionObject.GetComponent<BoxCollider2D>().enabled = false;
        }
    }
}
