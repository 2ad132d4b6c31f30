/*
 * Controls the stage-start title. SetStageTitle fills the text, and StartAnimationCallBack plays
 * the title's rect tween in reverse. When that tween finishes, StartAnimationFinishCallBack hides
 * the title and then this object.
 */
using UnityEngine;
using UnityEngine.UI;

    /// <summary>
    /// ステージ開始マネージャ
    /// </summary>
    public class StageStartManager : SingletonMonoBehaviour<StageStartManager> {

        [SerializeField]
        private GameObject _titleTextObject;
        [SerializeField]
        private Text _titleText;
        /// <summary>
        /// ステージ開始シーンのタイトルをセットします
        /// </summary>
        /// <param name="stage_title">ステージタイトル</param>
        public void SetStageTitle(string stage_title) {
            _titleText.text = stage_title;
        }

        void Start() {
            
	    }
 
        /// <summary>
        /// ステージ開始演出開始コールバック
        /// </summary>
        public void StartAnimationCallBack() {
            // Listeners are cleared before adding, so repeated calls leave exactly one finish
            // callback on the tween.
            _titleTextObject.GetComponent<uTools.TweenRect>().onFinished.RemoveAllListeners();
            _titleTextObject.GetComponent<uTools.TweenRect>().onFinished.AddListener(StartAnimationFinishCallBack);
            _titleTextObject.GetComponent<uTools.TweenRect>().PlayReverse();
        }

        /// <summary>
        /// ステージ開始演出終了コールバック
        /// </summary>
        public void StartAnimationFinishCallBack() {
            // The title is hidden first, then this whole object, ending the start sequence.
            _titleTextObject.SetActive(false);
            gameObject.SetActive(false);
        }

    }
