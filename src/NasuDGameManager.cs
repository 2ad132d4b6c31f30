/*
 * In an item-collecting stage, tapping a scene item shows its info popup, and confirming moves its
 * texture into the first empty menu slot and hides it. Pressing start locks input and plays a ride
 * animation for each filled slot in order, chained through the position tween's finish callback.
 * The chain stops at an empty slot or the end of items. Reaching index 4 wins and stopping earlier
 * loses. currentIndex names the picked item while collecting and the slot being ridden during the
 * ride.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Text for one collectable item; imageName is a Resources path the popup loads.
/// </summary>
public class ItemInfo
{
    public string title;
    public string description;
    public string imageName;

    public ItemInfo(string title, string description, string imageName)
    {
        this.title = title;
        this.description = description;
        this.imageName = imageName;
    }
}

public class NasuDGameManager : MonoBehaviour
{
    private bool userActionDisabled;
    private int currentIndex;

    [SerializeField] public GameObject gameView;
    [SerializeField] public GameObject topView;
    [SerializeField] public GameObject riderImage;
    [SerializeField] public GameObject resultPanel;
    [SerializeField] public GameObject winImage;
    [SerializeField] public GameObject loseImage;
    [SerializeField] public GameObject startObject;
    [SerializeField] public GameObject[] items;
    [SerializeField]public GameObject senzai;
    [SerializeField]public GameObject hyouhaku;
    [SerializeField]public GameObject tawashi;
    [SerializeField]public GameObject witfruit;
    /// <summary>
    /// Entries are indexed by the value passed to GetItemEvent.
    /// </summary>
    private ItemInfo[] itemsInfos =
    {
        new ItemInfo("洗剤ゲット", "洗剤で体を洗って上げれる。汚れが少し落ちる", "NasuD/senzai"),
        new ItemInfo("たわしゲット", "ごしごしこすって汚れが少し落ちる", "NasuD/tawashi"),
        new ItemInfo("漂白剤ゲット", "ぶっかけて真白になる", "NasuD/hyouhaku"),
        new ItemInfo("ウィト※果物", "これで体を洗うと真っ黒になる", "NasuD/witfruit")
    };

    // 穢れ役ボタンを押したらスケールイン
    public void TopCriminalButtonEvent()
    {
        var topViewTweenScale = topView.GetComponent<uTools.TweenScale>();
        topViewTweenScale.Play(true);


        var gameViewTweenScale = gameView.GetComponent<uTools.TweenScale>();
        gameViewTweenScale.Play(true);
    }
	
    public void GetItemEvent(int index)
    {
        if (!userActionDisabled)
        {
            // Saved so ItemGetComplete, run by the popup's OK button, knows which item was picked.
            this.currentIndex = index;
            var itemInfo = itemsInfos[index];
            PopupPanel.Instance().ShowPoup(itemInfo.title, itemInfo.imageName, itemInfo.description, ItemGetComplete);
        }
    }

    /// <summary>
    /// Moves the picked item's texture into the first free menu slot and hides the scene object.
    /// </summary>
    public void ItemGetComplete()
    {
        // Indexes 0 to 3 follow the same order as the image paths in itemsInfos.
        if(currentIndex == 0)
        {
            AddItemInMenu(senzai.GetComponent<RawImage>().texture);
            senzai.SetActive(false);
        }
        else if(currentIndex == 1)
        {
            AddItemInMenu(tawashi.GetComponent<RawImage>().texture);
            tawashi.SetActive(false);
        }
        else if(currentIndex == 2)
        {
            AddItemInMenu(hyouhaku.GetComponent<RawImage>().texture);
            hyouhaku.SetActive(false);
        }
        else if(currentIndex == 3)
        {
            AddItemInMenu(witfruit.GetComponent<RawImage>().texture);
            witfruit.SetActive(false);
        }
        // Reset before dismissing so a later call without a new pick matches no item.
        this.currentIndex = -1;
        PopupPanel.Instance().DismissPanel();
       
    }

    private void AddItemInMenu(Texture texture)
    {
        // Only the first four slots are checked, so items needs at least four entries; a free slot
        // is one with no texture, and if all four are full the texture is dropped.
        for (int index = 0;index < 4; index ++)
        {
            if(items[index].GetComponent<RawImage>().texture == null)
            {
                // A white tint shows the texture with its own colours.
                items[index].GetComponent<RawImage>().color = Color.white;
                items[index].GetComponent<RawImage>().texture = texture;
                break;
            }
        }
    }

    public void StartButtonEvent(GameObject startItem)
    {
        if (!userActionDisabled)
        {
            // Set here and never cleared, so items can't be picked and start can't be pressed
            // again in this scene.
            this.userActionDisabled = true;
            this.currentIndex = 0;
            var tween = startItem.GetComponent<uTools.TweenShake>();
            tween.Play(true);
            this.StartRideAnimation();
        }
    }

    private void StartRideAnimation()
    {
        // A slot past the array or one without a RawImage ends the ride just like an empty slot.
        if(currentIndex < items.Length && items[currentIndex].GetComponent<RawImage>() != null)
        {
            if(items[currentIndex].GetComponent<RawImage>().texture == null)
            {
                ResultShow();
            }
            else{
                riderImage.GetComponent<RawImage>().texture = items[currentIndex].GetComponent<RawImage>().texture;
                riderImage.SetActive(true);
                items[currentIndex].SetActive(false);
                var tween = riderImage.GetComponent<uTools.TweenPosition>();
                // Replacing the listener keeps exactly one continuation for each ride step.
                tween.onFinished.RemoveAllListeners();
                tween.onFinished.AddListener(RiderImageTransitionComplete);
                tween.Play(true);
            }
        }
        else
        {
            ResultShow();
        }
    }

    private void RiderImageTransitionComplete()
    {
        var tween = riderImage.GetComponent<uTools.TweenPosition>();
        // Rewinds the tween so the next ride starts from the same place.
        tween.ResetToBeginning();
        riderImage.SetActive(false);
        riderImage.GetComponent<RawImage>().texture = null;
        // With three filled slots the chain rides 0, 1 and 2, then finds slot 3 empty, and
        // ResultShow sees 3 and loses.
        this.currentIndex++;
        this.StartRideAnimation();
    }

    private void ResultShow()
    {
        startObject.SetActive(false);

        // Only all four slots ridden brings currentIndex to 4.
        if(currentIndex >= 4)
        {
            resultPanel.SetActive(true);
            winImage.SetActive(true);
            // Win and Lose are called only by name through Invoke, so renaming them breaks the
            // call without a compile error.
            Invoke("Win", 1f);
        }else{
            resultPanel.SetActive(true);
            loseImage.SetActive(true);
            Invoke("Lose", 1f);
        }
    }

    void Start()
    {
        this.currentIndex = -1;
        this.userActionDisabled = false;
        SingletonMonoBehaviour<StageStartManager>.Instance.SetStageTitle("ナスD");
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
