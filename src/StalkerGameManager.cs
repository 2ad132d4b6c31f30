/*
 * Runs the stalker stage: each forward tap scrolls the view, a collision ends in a loss, and
 * crossing the road after the signal ends in a win. The win and lose handlers show their image at
 * once and call StageFinishManager 1 second later through Invoke. Invoke finds methods by their
 * name string, so renaming Win, Lose, WinEvent or RoadCrossButtonEnable breaks those calls.
 */
using UnityEngine;
using UnityEngine.UI;

public class StalkerGameManager : MonoBehaviour
{
    // ゲーム上にあるストーカーの人型オブジェクト
    [SerializeField] public GameObject stalkerPerson;

    // ゲーム上にある女性の人型オブジェクト
    [SerializeField] public GameObject girlPerson;

    // ユーザーが渡り切るためのクロスボタン
    [SerializeField] public GameObject crossButton;

    // 勝敗が決定したら親オブジェクトをActiveにする
    [SerializeField] public GameObject resultPanel;

    // 勝利画像
    [SerializeField] public GameObject winImage;

    // 敗北画像
    [SerializeField] public GameObject loseImage;

    // 左右に動作するスクロールビューレクトオブジェクト
    [SerializeField] public ScrollRect scrollRect;

    // 残りタップ回数
    [HideInInspector] public int totalTapCount;

    // 左矢印ボタンを押した時のイベント
    public void GameForwardEvent()
    {
        if (totalTapCount > 0)
        {
            --totalTapCount;
            // Each of the 4 taps adds 0.3: 0 becomes 0.3, 0.6, 0.9, and then 1.2, which is clamped
            // to 1.
            float moveValue = scrollRect.normalizedPosition.x + 0.3f;

            if (moveValue > 1)
            {
                moveValue = 1;
            }

            scrollRect.normalizedPosition = new Vector2(moveValue, scrollRect.normalizedPosition.y);
        }
    }

    // ユーザーが走っていてストーカーに当たったとき
    public void LoseEvent()
    {
        // ストーカーのオブジェクトを消して走る演出の1秒後に後書き画面を起動する
        stalkerPerson.SetActive(false);
        girlPerson.SetActive(false);
        resultPanel.SetActive(true);
        loseImage.SetActive(true);
        Invoke("Lose", 1.0f);
    }

    // ユーザーがストーカーを撒いて時間が経過して逃げ切ったとき
    public void WinEvent()
    {
        // ユーザーが信号を耐えてるときはストーカーが見えなくなる
        stalkerPerson.SetActive(false);
        resultPanel.SetActive(true);
        winImage.SetActive(true);
        Invoke("Win", 1.0f);
    }

    // ユーザーが道路を横断するとき(クロスボタン使用時)
    public void RoadCrossEvent()
    {
        // Disabled first so a second tap cannot start another WinEvent. The win screen appears 1
        // second later, and StageFinishManager runs 1 second after that.
        crossButton.GetComponent<Button>().interactable = false;
        // 女性の人型Yを上にあげてからYOUWINを表示
        Vector3 transformVector = girlPerson.transform.position;
        transformVector.y = 270.0f;
        girlPerson.transform.position = transformVector;
        Invoke("WinEvent", 1.0f);
    }

    // 警察官が出てきた(信号が青になった)ときクロスボタン使用可能にする
    public void SignalOnEvent()
    {
        // 信号付近にいる警察が出てきて(青になって)から5秒後にボタンをタップ可能にする
        Invoke("RoadCrossButtonEnable", 5.0f);
    }

    private void RoadCrossButtonEnable()
    {
        // Activates the button object itself; RoadCrossEvent later only turns off its interactable
        // flag.
        crossButton.SetActive(true);
    }

    void Start()
    {
        // 残りタップ数初期化
        totalTapCount = 4;

        SingletonMonoBehaviour<StageStartManager>.Instance.SetStageTitle("ストーカー");
    }

    void Update()
    {
    }

    private void Win()
    {
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init(true);
    }

    private void Lose()
    {
        SingletonMonoBehaviour<StageFinishManager>.Instance.Init(false);
    }
}
