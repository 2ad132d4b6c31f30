using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Timer that keeps a slot active for a set time, then empties its image so a new drop is allowed.
/// </summary>
public class StopperScript : MonoBehaviour
{
    // 台座が表示される時間
    [HideInInspector] public float activeTime;
    [HideInInspector] public bool isActive;

    private void Start()
    {
        // 最初は非表示にしておく
        isActive = false;
    }

    void Update()
    {
        if(isActive)
        {
            // activeTimeが0になったら台座を消す
            activeTime -= Time.deltaTime;
            if(activeTime <= 0)
            {
                isActive = false;

                GetComponentInChildren<RawImage>().texture = null;
                // Alpha 0 hides the slot; the texture is removed here, so the slot
                // becomes empty.
                GetComponentInChildren<RawImage>().color = new Color(255, 255, 255, 0);
            }
        }
    }

    // タイマーのセットアップ
    public void MakeActive(float activeTime)
    {
        isActive = true;
        this.activeTime = activeTime;
    }
}
