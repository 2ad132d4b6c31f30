/*
 * Handles the opening screen. A tap while the typing-effect text is still running shows the whole
 * text at once. A tap after it has finished swaps the text and black panel for the red telop and
 * stops sound effects. OpeningFinishAll starts the tutorial one second later.
 */
using UnityEngine;

public class ToyotagiinStartAnimation : MonoBehaviour {
    [SerializeField]
    private GameObject _redTelop;
    [SerializeField]
    private GameObject _blackPanel;
    [SerializeField]
    private GameObject _text;

    [SerializeField]
    private TextLikeTypeEffect _openingText;

    public void OpeningFinishTap()
    {
        if (!_openingText._finishShow)
        {
            _openingText.NowShowFinish();
        }
        else
        {
            _text.SetActive(false);
            _blackPanel.SetActive(false);
            _redTelop.SetActive(true);
            SingletonMonoBehaviour<SoundManager>.Instance.StopSE();
        }
    }

    public void OpeningFinishAll()
    {
        // Invoke finds the method by its name string, so renaming TutorialStart would stop the
        // tutorial from starting.
        Invoke("TutorialStart", 1f);
    }

    public void TutorialStart()
    {
        Destroy(gameObject);
        SingletonMonoBehaviour<ToyotagiinGameManager>.Instance.SetTutorial(true);
    }
}
