/*
 * A mixing stage where the player confirms test tubes one at a time in a popup, then shakes the
 * funnel, and the result is judged two seconds later. Each confirmed tube is counted and its
 * button disabled, and confirming the tube at index 1 spoils the mix. It wins only with one to
 * four tubes and without that one. For example, tubes 0, 2 and 3 give a count of 3 and win, while
 * adding tube 1 or mixing nothing loses.
 */
using UnityEngine;


public class ObokataGameManager : MonoBehaviour
{
    [SerializeField] public GameObject introductionPanel;
    [SerializeField] public GameObject itemSelectPanel;
    [SerializeField] public GameObject[] items;
    [SerializeField] public GameObject funnelObject;

    private bool isUnwantedItemMixed;
    private int totalItemMixed;
    private int currentItemIndex;

    //初めの導入を済ませて、実験が始まる
    public void IntroductionStartButtonEvent()
    {
        this.introductionPanel.SetActive(false);
    }

    // 試験管選択画面を開く
    public void ItemSelectPanelOpenButtonEvent()
    {
        this.itemSelectPanel.SetActive(true);
        var tweenScale = this.itemSelectPanel.GetComponent<uTools.TweenScale>();
        tweenScale.onFinished.RemoveAllListeners();

        tweenScale.Play(true);
    }

    // 試験管選択画面を閉じる
    public void ItemSelectBackButtonEvent()
    {
        var tweenScale = this.itemSelectPanel.GetComponent<uTools.TweenScale>();
        tweenScale.onFinished.RemoveAllListeners();

        tweenScale.onFinished.AddListener(() =>
        {
            itemSelectPanel.SetActive(false);
        });

        tweenScale.Play(false);
    }

    public void ItemSelectEvent(int index)
    {
        // The popup callbacks read this field at click time, not the index passed here, and both
        // reset it to -1.
        currentItemIndex = index;

        ConfirmationPopupPanel.Instance.ShowConfirmationPopup(() =>
            {
                if (currentItemIndex == 1)
                {
                    this.isUnwantedItemMixed = true;
                }
                totalItemMixed++;
                // Disabling the button keeps a tube from being counted twice.
                items[currentItemIndex].GetComponent<UnityEngine.UI.Button>().interactable = false;
                currentItemIndex = -1;
                ConfirmationPopupPanel.Instance.DismissConfirmationPopup();
            }, () =>
            {
                currentItemIndex = -1;
                ConfirmationPopupPanel.Instance.DismissConfirmationPopup();
			
            });
    }

    // 混ぜているアクション
    public void MixupButtonEvent()
    {
        var tweenShake = funnelObject.GetComponent<uTools.TweenShake>();
        tweenShake.Play(true);

        // Called by name, so renaming GameResultCalculation breaks it without a compile error.
        Invoke("GameResultCalculation", 2f);
    }



    private void GameResultCalculation()
    {
        if (this.isUnwantedItemMixed||totalItemMixed >4||totalItemMixed <=0)
        {
            // The panel's close callback hides it and then reports the result to the stage finish
            // manager.
            ResultPanel.instance.ShowResult(false, () =>
                {
                    ResultPanel.instance.DismissEvent();
                    Lose();
                });
        }
        else
        {
            ResultPanel.instance.ShowResult(true, () =>
                {
                    ResultPanel.instance.DismissEvent();
                    Win();
                });
        }
    }

    void Start()
    {
        this.isUnwantedItemMixed = false;
        this.currentItemIndex = -1;

        SingletonMonoBehaviour<StageStartManager>.Instance.SetStageTitle("小保方");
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
