/*
 * Plays a four-round chat quiz: each round shows a left bubble, then slides in a panel with four
 * reply options, and the chosen reply fills the right bubble and is stored before the panel slides
 * out. Rounds chain through Invoke calls with 0.5-second delays and tween onFinished callbacks,
 * with currentIndex as the shared round counter. After round four the stored choices are compared
 * with the fixed answers to show a win or lose image, and ResultEndEvent reports the same outcome
 * to StageFinishManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class SentenceSpringController : MonoBehaviour
{

    [SerializeField]
    public GameObject[] leftBubbleViews;

    [SerializeField]
    public GameObject[] rightBubbleViews;

    [SerializeField]
    public GameObject answerPanel;

    [SerializeField]
    public GameObject[] answerViews;

    [SerializeField]
    public GameObject scrollView;

    [SerializeField]
    public GameObject resultPanel;

    [SerializeField]
    public GameObject winImage;

    [SerializeField]
    public GameObject loseImage;

    private int currentIndex;
    private int[] correctAnswerIndexs;
    private int[] userGivenAnswerIndexs;

    private string[] leftMessages;
    private Dictionary<int, string[]> rightOptions;

    public SentenceSpringController()
    {
        // 10代彼氏
        // 正解Index
        correctAnswerIndexs = new int[] {0, 2, 1, 1};
        // Every array and dictionary entry here assumes exactly four rounds of four options; each
        // correct index selects from the rightOptions entry with the same key.
        userGivenAnswerIndexs = new int[4];        
        // 向かい側の吹き出しのテキスト
        leftMessages = new string[] {
            "今何してるの？",
            "そっか！俺もだよ！",
            "いいと思う！",  
            "お互い同じだよ！",
        };
        rightOptions = new Dictionary<int, string[]>();
        rightOptions.Add(0, new string[] {"だれかといるよ！", "お家にいるよ！", "すっごく寂しいな…", "何もしてないから会いたい！"});
        rightOptions.Add(1, new string[] {"なら今から会おうよ！", "○○君の事ずっと考えてる…", "いいよね？だめかな？", "子供っぽいかな…？"});
        rightOptions.Add(2, new string[] {"嬉しい・・・大好き！", "すばやい返事ありがとう！", "いつなら会えるのかな？", "早く結婚したいな…"});
        rightOptions.Add(3, new string[] {"だね！私たち運命だね！", "昨日から眠気が…", "二人だけの世界に行きたいな…", "センテンススプリング！"});        
    }

    void Start()
    {
        SingletonMonoBehaviour<StageStartManager>.Instance.SetStageTitle("センテンススプリング");

        currentIndex = 0;
        // Invoke finds methods by name, so renaming ShowLeftPanel or ShowAnswerPanel without
        // updating these strings breaks the round chain.
        Invoke("ShowLeftPanel", 0.5f);
    }    

    public void AnswerOptionEvent(int optionSelected){
        ShowRightPanel(optionSelected);
    }

    public void ResultEndEvent()
    {
        if (CheckResult())
        {
            Win();
        }
        else
        {
            Lose();
        }
    }

    void ShowLeftPanel()
    {
        leftBubbleViews[currentIndex].GetComponentInChildren<UnityEngine.UI.Text>().text = leftMessages[currentIndex];
        leftBubbleViews[currentIndex].SetActive(true);
        Invoke("ShowAnswerPanel", 0.5f);
    }

    void ShowRightPanel(int answerIndex)
    {
        // The choice is stored before the panel hides, so CheckResult sees it; answerIndex must be
        // 0 to 3 to index the options.
        userGivenAnswerIndexs[currentIndex] = answerIndex;
        rightBubbleViews[currentIndex].GetComponentInChildren<UnityEngine.UI.Text>().text = rightOptions[currentIndex][answerIndex];
        rightBubbleViews[currentIndex].SetActive(true);
        HideAnswerPanel();
    }

    void ShowAnswerPanel()
    {
        // 友達のテキスト設定してパネル表示
        for (int i=0; i<4; ++i)
        {
            answerViews[i].GetComponentInChildren<UnityEngine.UI.Text>().text = rightOptions[currentIndex][i];
        }

        answerPanel.SetActive(true);
        var answerPanelTween = answerPanel.GetComponent<uTools.TweenPosition>();
        // Clearing listeners first stops a leftover AnswerPanelAnimationFinished from the previous
        // slide-out firing when this slide-in ends, which would advance the round early.
        answerPanelTween.onFinished.RemoveAllListeners();
        answerPanelTween.Play(true);

        var scrollViewTween = scrollView.GetComponent<uTools.TweenRect>();
        scrollViewTween.onFinished.RemoveAllListeners();
        // Once the scroll view finishes growing, ScrollViewAnimationEnd scrolls it to the newest
        // bubble.
        scrollViewTween.onFinished.AddListener(ScrollViewAnimationEnd);
        scrollViewTween.Play(true);
    }

    void HideAnswerPanel(){
        var answerPanelTween = answerPanel.GetComponent<uTools.TweenPosition>();
        answerPanelTween.onFinished.RemoveAllListeners();
        // Only the completed slide-out advances the round, so the next left bubble waits for the
        // panel to leave.
        answerPanelTween.onFinished.AddListener(AnswerPanelAnimationFinished);
        answerPanelTween.Play(false);

        var scrollViewTween = scrollView.GetComponent<uTools.TweenRect>();
        scrollViewTween.onFinished.RemoveAllListeners();
        scrollViewTween.Play(false);
    }    

    void ScrollViewAnimationEnd(){
        var scrollViewTween = scrollView.GetComponent<uTools.TweenRect>();
        scrollViewTween.onFinished.RemoveAllListeners();
        // A vertical normalized position of 0 is the bottom of a ScrollRect, where the latest
        // bubbles sit.
        scrollView.GetComponent<UnityEngine.UI.ScrollRect>().verticalNormalizedPosition = 0f;
    }

    void AnswerPanelAnimationFinished(){
        var answerPanelTween = answerPanel.GetComponent<uTools.TweenPosition>();
        answerPanelTween.onFinished.RemoveAllListeners();
        for (int i=0; i<4; ++i)
        {
            answerViews[i].GetComponentInChildren<UnityEngine.UI.Text>().text = string.Empty;
        }

        answerPanel.SetActive(false);
        currentIndex++;

        // After the fourth answer currentIndex is 4, which ends the chain; below 4 the next round
        // starts after 0.5 seconds.
        if (currentIndex >= 4)
        {
            resultPanel.SetActive(true);
            if(CheckResult())
            {
                winImage.SetActive(true);
                var tweenScale = winImage.GetComponent<uTools.TweenScale>();
                tweenScale.Play(true);
            }
            else
            {
                loseImage.SetActive(true);
                var tweenScale = loseImage.GetComponent<uTools.TweenScale>();
                tweenScale.Play(true);
            }
        }
        else 
        {
            Invoke("ShowLeftPanel", 0.5f);
        }
    }

    bool CheckResult()
    {
        // All four choices must match: {0, 2, 1, 1} wins and {0, 2, 1, 0} loses.
        return correctAnswerIndexs[0] == userGivenAnswerIndexs[0]
        && correctAnswerIndexs[1] == userGivenAnswerIndexs[1]
        && correctAnswerIndexs[2] == userGivenAnswerIndexs[2]
        && correctAnswerIndexs[3] == userGivenAnswerIndexs[3];
    }

    // ゲーム勝ち負け

    void Win(){
        StageFinishManager.Instance.Init(true);
    }

    void Lose(){
        StageFinishManager.Instance.Init(false);
    }
}
