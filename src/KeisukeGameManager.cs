/*
 * A dialogue choice stage. Each guest button calls CharacterQAAction with its 1-based number,
 * which fills the pop-up with that guest's line from questionSource and scales it open. The left
 * button only closes the pop-up. The right button disables the guest's button before closing, and
 * that button state is all StartButtonAction reads. The result panel shows at once, and
 * StageFinishManager is told the outcome one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeisukeGameManager : MonoBehaviour
{
    [SerializeField]
    public GameObject popupPanel;
    [SerializeField]
    public GameObject popupBG;
    [SerializeField]
    public Text qaText;

    [SerializeField]
    public GameObject aSan;
    [SerializeField]
    public GameObject bSan;
    [SerializeField]
    public GameObject cSan;
    [SerializeField]
    public GameObject dSan;
    [SerializeField]
    public GameObject eSan;
    [SerializeField]
    public GameObject fSan;
    [SerializeField]
    public GameObject gSan;
    [SerializeField]
    public GameObject hSan;
    [SerializeField]
    public GameObject iSan;
    [SerializeField]
    public GameObject jSan;
    [SerializeField]
    public GameObject kSan;

    [SerializeField]
    public GameObject resultPanel;
    [SerializeField]
    public GameObject winImage;
    [SerializeField]
    public GameObject loseImage;



    /// <summary>
    /// Eleven lines: index 0 for guest 1 through index 10 for guest 11. PopupShow subtracts one
    /// from currentIndex to get the index.
    /// </summary>
    private string[] questionSource = new string[]{
        "こんな所で有名人さんに会えるなんて超ラッキーですぅ～！\n2軒目行きますか？行きますよね～？",
        "有名人でもこんなバーに来る事あるんですね～。ちょっとだけテンション上がってきました！",
        "あん？あんたいい男じゃないか。\nちょっくら私と休める所でもいくかい？",
        "今日は若い女がたくさんいますよ！運がいいですね！どの子にしますか？",
        "ったく、あんたみたいなのが来たせいで落ち着いて飲めやしないわ。責任とって静かに飲める所へ連れていってよね",
        "あなたを我々の星へ招待します。",
        "えぇ～！超ラッキーじゃん私！\nこんなさびれた店で有名人と会えるなんて最＆高じゃね？飲も飲も！",
        "オマエ、オトコギアル。オレ、オマエトトモダチニナリタイ",
        "うわぁー！すごいですね！テレビの中の人って本当にいたなんて思ってなかったです！",
        "私将来このお兄ちゃんと結婚する！",
        "ねぇねぇ！おにごっこしようよ！最初は僕が鬼やったげるからさ！"
    };

    private int currentIndex;

    // Use this for initialization
    void Start ()
    {
        SingletonMonoBehaviour<StageStartManager>.Instance.SetStageTitle("小出恵介");
        // Zero means no guest is chosen. PopupShow with 0 would read index −1 and throw, so the
        // pop-up must be opened through CharacterQAAction with a value from 1 to 11.
        currentIndex = 0;
    }

    public void CharacterQAAction(int index)
    {
        currentIndex = index;
        PopupShow();
    }

    private void PopupShow()
    {
        qaText.text = questionSource[currentIndex - 1];
        popupPanel.SetActive(true);
        uTools.TweenScale ts = popupBG.GetComponent<uTools.TweenScale>();
        // Clears any AnimationFinished left pending by a close still in progress. Otherwise a
        // quick reopen would be followed by the panel hiding.
        ts.onFinished.RemoveAllListeners();
        ts.Play(true);
    }

    private void AnimationFinished()
    {
        uTools.TweenScale ts = popupBG.GetComponent<uTools.TweenScale>();
        // Removing the listener here keeps it from firing when the next forward Play finishes.
        ts.onFinished.RemoveAllListeners();
        popupPanel.SetActive(false);
    }

    private void PopupClose()
    {
        uTools.TweenScale ts = popupBG.GetComponent<uTools.TweenScale>();
        ts.onFinished.RemoveAllListeners();
        ts.onFinished.AddListener(AnimationFinished);
        // Play(false) runs the scale tween backward. The panel is deactivated only in
        // AnimationFinished, when that reverse ends.
        ts.Play(false);
    }

    public void PopupLeftButtonAction()
    {
        // Accepting leaves the guest's button interactable, which StartButtonAction treats as
        // kept.
        PopupClose();
    }

    /// <summary>
    /// Turning a guest down makes that button non-interactable, and interactable is what
    /// StartButtonAction checks.
    /// </summary>
    public void PopupRightButtonAction()
    {
        // Any other index disables no button and only closes the pop-up.
        if(currentIndex == 1)
        {
            aSan.GetComponent<Button>().interactable = false;
        }
        else if(currentIndex == 2)
        {
            bSan.GetComponent<Button>().interactable = false;
        }
        else if(currentIndex == 3)
        {
            cSan.GetComponent<Button>().interactable = false;
        }
        else if(currentIndex == 4)
        {
            dSan.GetComponent<Button>().interactable = false;
        }
        else if(currentIndex == 5)
        {
            eSan.GetComponent<Button>().interactable = false;
        }
        else if(currentIndex == 6)
        {
            fSan.GetComponent<Button>().interactable = false;
        }
        else if(currentIndex == 7)
        {
            gSan.GetComponent<Button>().interactable = false;
        }
        else if(currentIndex == 8)
        {
            hSan.GetComponent<Button>().interactable = false;
        }
        else if(currentIndex == 9)
        {
            iSan.GetComponent<Button>().interactable = false;
        }
        else if(currentIndex == 10)
        {
            jSan.GetComponent<Button>().interactable = false;
        }
        else if(currentIndex == 11)
        {
            kSan.GetComponent<Button>().interactable = false;
        }
        PopupClose();
    }

    public void StartButtonAction()
    {
        // Lose if any of a, c, e, g, j is still interactable. Lose also if any of b, d, f, h has
        // been turned down. Otherwise win. The buttons of i and k have no effect.
        if(aSan.GetComponent<Button>().interactable == true || cSan.GetComponent<Button>().interactable == true || eSan.GetComponent<Button>().interactable == true || gSan.GetComponent<Button>().interactable == true || jSan.GetComponent<Button>().interactable == true)
        {
            resultPanel.SetActive(true);
            loseImage.SetActive(true);
            // Invoke finds Win and Lose by name even though they are private, so renaming either
            // one silently breaks this delayed call.
            Invoke("Lose", 1.0f);
        }
        else if(bSan.GetComponent<Button>().interactable == false || dSan.GetComponent<Button>().interactable == false || fSan.GetComponent<Button>().interactable == false || hSan.GetComponent<Button>().interactable == false)
        {
            // This branch does the same as the first lose branch and only separates the two rules.
            // For example, turning down a, c, e, g and j but also b reaches this branch.
            resultPanel.SetActive(true);
            loseImage.SetActive(true);
            Invoke("Lose", 1.0f);
        }
        else
        {
            resultPanel.SetActive(true);
            winImage.SetActive(true);
            Invoke("Win", 1.0f);
        }
    }

    private void Win()
    {
        StageFinishManager.Instance.Init(true);
    }

    private void Lose()
    {
        StageFinishManager.Instance.Init(false);
    }
}
