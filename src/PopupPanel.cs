/*
 * An item info popup is looked up once and cached in a static field. ShowPoup brings it to the
 * front, fills in the title and description, loads the image from Resources by path, sets the OK
 * callback and plays the background's scale tween forward. DismissPanel plays the tween backward
 * and sends the panel to the back when it ends. The OK callback must call DismissPanel itself.
 */
using UnityEngine.UI;

using UnityEngine;
using uTools;
using UnityEngine.Events;

    public class PopupPanel : MonoBehaviour
    {
        private static PopupPanel popupPanel;
        [SerializeField]public RawImage bgImage;
        [SerializeField]public Button okButton;
        [SerializeField]public Text descriptionText;
        [SerializeField]public Text titleText;
        [SerializeField]public RawImage itemImage;

        public static PopupPanel Instance()
        {
            if (!popupPanel)
            {
                // Logs an error and returns null when the scene has no panel.
                popupPanel = FindObjectOfType(typeof(PopupPanel)) as PopupPanel;

                if (!popupPanel)
                    Debug.LogError("There is need at least one gameobject in your scene");
            }

            return popupPanel;
        }

        void Start()
        {
            this.gameObject.transform.SetAsFirstSibling();
        }

        public void ShowPoup(string title, string textureName, string description, UnityAction buttonAction)
        {
            this.gameObject.transform.SetAsLastSibling();
            titleText.text = title;
            // Clearing first ensures only this popup's callback runs on OK.
            this.okButton.onClick.RemoveAllListeners();
            this.okButton.onClick.AddListener(buttonAction);
            this.descriptionText.text = description;
            // A path that loads nothing leaves the image with no texture.
            this.itemImage.texture = Resources.Load(textureName) as Texture2D;
            var tween = this.bgImage.GetComponent<uTools.TweenScale>();
            // Clears a pending send-to-back from a dismissal, so showing again is not undone when
            // the tween ends.
            tween.onFinished.RemoveAllListeners();
            tween.Play(true);
        }

        public void DismissPanel()
        {
            var tweenScale = this.bgImage.GetComponent<uTools.TweenScale>();
            tweenScale.onFinished.RemoveAllListeners();
            tweenScale.onFinished.AddListener(FinishedAnimation);
            tweenScale.Play(false);
        }

        void FinishedAnimation()
        {
            this.gameObject.transform.SetAsFirstSibling();
        }
    }
