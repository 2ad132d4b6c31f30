using UnityEngine;

/// <summary>
/// スライド時の通常時のパネルデータ
/// </summary>
public class SlideCollisionPanel:MonoBehaviour
{
    private float _rotationtime;
    private bool _destroyOrder;

    /// <summary>
    /// タップされたときの処理
    /// </summary>
    public void DestroyOrder()
    {
        // The panel is destroyed two seconds after the tap, which leaves time for the spin in
        // Update to play.
        Destroy(this.gameObject,2f);
        _destroyOrder = true;
    }

    //通常動作開始時入れ物を一定位置に持ってくる
    void Start()
    {
        // Every panel starts at the same local position and moves left from there.
        this.gameObject.transform.localPosition = new Vector3(600, -620, 0);
    }

    //移動専用の処理（通常処理は戻ってこない）
    void Update()
    {
        if (_destroyOrder)
        {
            // The panel keeps spinning at 25° per frame, tied to frame rate, until it is destroyed.
            this.gameObject.transform.Rotate(0, 0, -25f);
        }
        else
        {
            // The panel moves 500 units per second multiplied by the speed factor. With SetSpeed
            // applied, a panel covers the 1500 units from x = 600 to x = −900 in 6 seconds instead
            // of 3.
            this.gameObject.transform.localPosition = this.gameObject.transform.localPosition + new Vector3(-Time.deltaTime * 500 * SamuraSceneManager.Instance.GetSpeed(), 0, 0);
            // A panel that reaches the left edge without being tapped ends the stage with a game
            // over.
            if (this.gameObject.transform.localPosition.x <= -900)
            {
                SamuraSceneManager.Instance.GameOver();
                Destroy(this.gameObject);
            }
        }
    }
}
