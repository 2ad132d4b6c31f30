/*
 * A scene-wide yes/no popup is looked up once and cached in a static field. Showing it brings it
 * to the front of its siblings, swaps in fresh button callbacks and plays the holder's scale tween
 * forward. Dismissing plays the tween backward and sends the panel to the back when it ends. The
 * buttons only run the caller's actions, so each action must call DismissConfirmationPopup itself
 * to hide the popup.
 */
using UnityEngine.UI;

using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// typicall Confirmation popup setup with Yes and No buttons.
/// </summary>
public class ConfirmationPopupPanel : MonoBehaviour
{
    private static ConfirmationPopupPanel confirmationPanel;
    [SerializeField]public GameObject holderGameObject;
    [SerializeField]public Button yesButton;
    [SerializeField]public Button noButton;

    // singelton instance. It is very easy access any object from another class. 
    public static ConfirmationPopupPanel Instance
    {
        get
        {
            if (!confirmationPanel)
            {
                // Searched for only while nothing is cached; if the scene has no panel it logs an
                // error and returns null.
                confirmationPanel = FindObjectOfType(typeof(ConfirmationPopupPanel)) as ConfirmationPopupPanel;

                if (!confirmationPanel)
                    Debug.LogError("Something wrong!!There is atleast one panel in your view hierarchy");
            }

            return confirmationPanel;
        }
    }

    public void ShowConfirmationPopup(UnityAction yesButtonAction, UnityAction noButtonAction)
    {
        this.gameObject.transform.SetAsLastSibling();
      
        // Clearing first keeps actions from an earlier popup from firing on this one.
        this.yesButton.onClick.RemoveAllListeners();
        this.yesButton.onClick.AddListener(yesButtonAction);

        this.noButton.onClick.RemoveAllListeners();
        this.noButton.onClick.AddListener(noButtonAction);

        var tweenScale = this.holderGameObject.GetComponent<uTools.TweenScale>();
        // Drops a pending send-to-back left by a dismissal, so the popup is not hidden when the
        // show tween ends.
        tweenScale.onFinished.RemoveAllListeners();

        tweenScale.Play(true);
    }
    public void DismissConfirmationPopup()
    {
        var tweenScale = this.holderGameObject.GetComponent<uTools.TweenScale>();
        tweenScale.onFinished.RemoveAllListeners();
        tweenScale.onFinished.AddListener(PopupAnimationFinished);
        tweenScale.Play(false);


    }

    void PopupAnimationFinished()
    {
        this.gameObject.transform.SetAsFirstSibling();
    }


    public void Start()
    {
        // Starts behind its siblings so it stays hidden until shown.
        PopupAnimationFinished();
    }
}
