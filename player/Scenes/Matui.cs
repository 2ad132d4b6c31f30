/*
 * Holds two builders. EventHandlerScene serves three scene names through repeated Scene attributes
 * and doesn't use the stage frame: it makes a canvas, two ad components and four buttons that call
 * EventHandler methods of the same names. Matui builds a search stage on the frame. It makes the
 * husband with idle and fall tweens, and buttons for a dust box, hidden medicine, a drag hint and
 * a fox trap whose animator leads to game over. A hidden, swaying woman and a hidden template for
 * dust creatures with tap reactions follow. The message, description, tutorial, clear and opening
 * objects come after that. At the end all of them are passed to the manager by field name.
 */
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>EventHandler's four buttons with the two AdMob wrappers it calls.</summary>
        [Scene("GameScene"), Scene("GameOverScene"), Scene("TopScene")]
        static void EventHandlerScene()
        {
            GameObject canvas = Canvas();
            GameObject ads = Obj("Ads");
            ads.Add<AdmobInterstitial>();
            ads.Add<AdmobRewardVideo>();
            // global:: selects the EventHandler type declared in the global namespace.
            var e = Obj("EventHandler").Add<global::EventHandler>();
            // The four buttons are stacked at y = 300, 100, -100 and -300 around the canvas
            // centre.
            Button(canvas, "StartButtonEvent", 0, 300, e, "StartButtonEvent");
            Button(canvas, "GameOverButtonEvent", 0, 100, e, "GameOverButtonEvent");
            Button(canvas, "TopBackButtonEvent", 0, -100, e, "TopBackButtonEvent");
            Button(canvas, "GameRetryButtonEvent", 0, -300, e, "GameRetryButtonEvent");
        }

        [Scene("Matui")]
        static void Matui()
        {
            GameObject stage = StageFrame();
            var m = Obj("MatuiSceneManager").Add<MatuiSceneManager>();

            GameObject matui = Picture(stage, "Matui", "matui", 0, 300).gameObject;
            matui.Add<Animator>().AddState("MatuiIdle", 1f).AsDefault();
            // Both tweens stay disabled: a turn to 90 degrees and a move to (300, 300).
            matui.Tween<uTools.TweenRotation>().to = new Vector3(0, 0, 90);
            matui.Tween<uTools.TweenPosition>().to = new Vector3(300, 300, 0);
            GameObject dustbox = Button(stage, "DustBoxButton", -300, -400, m, "DustBoxButton");
            GameObject kusuri = Button(stage, "KusuriDiscover", -300, -400, m, "KusuriDiscover");
            // Both buttons sit at (-300, -400); moving kusuri to the front of Stage's children
            // puts the dust box later in order, so the dust box is drawn over it and takes taps
            // first.
            kusuri.transform.SetAsFirstSibling();
            Button(stage, "DiscoverDrag", 300, -400, m, "DiscoverDrag");
            GameObject foxImage = Button(stage, "foxtrapButton", 350, 200, m, "foxtrapButton");
            GameObject fox = Obj("Fox", stage, 350, 200);
            fox.Add<MatuiDamagedAnimation>();
            // With no AsDefault this state isn't entered at start; its 2 s names MatuiDamaged at 1
            // s and CallGameOver at 2 s.
            fox.Add<Animator>().AddState("foxattacktrap", 2f, (1f, "MatuiDamaged"), (2f, "CallGameOver"));

            GameObject woman = Obj("Woman", stage, 0, -100, false);
            // The button sits at the origin of an extra WomanSway parent, so the sway below moves
            // only the body inside the hidden Woman.
            GameObject womanBody = Button(Obj("WomanSway", woman), "WomanDiscover", m, "WomanDiscover");
            var sway = womanBody.Tween<uTools.TweenPosition>(1f);
            sway.to = new Vector3(30, 0, 0);
            // Enabled at once, but it can't update until Woman is activated.
            sway.enabled = true;

            GameObject hokoris = Obj("Hokoris", stage);
            // Hokori is an inactive template under Stage, assigned as _enemyObjectPrefab with
            // Hokoris as the parent for copies; its Image is added by hand because Button is added
            // directly and not through Build.Button.
            GameObject hokori = Obj("Hokori", stage, active: false);
            hokori.Add<Image>();
            var chara = hokori.Add<MatuiSceneHokoriChara>();
            Wire(hokori.Add<Button>().onClick, chara, "TapReaction");
            hokori.Add<Animator>().AddState("matuihokori", 0.3f).AddState("HokoriDeathAnimation", 1f);

            GameObject message = Panel(stage, "MatuiMessage", false);
            Label(message, "MatuiMessageText", "こんなところに隠してたのか…");
            GameObject resume = Button(message, "KusuriDiscoverCallBack", 0, -200, m, "KusuriDiscoverCallBack");
            // The same click is also given a listener on the message object that calls SetActive
            // with false.
            Wire(resume.GetComponent<Button>().onClick, message, "SetActive", false);
            GameObject dragPanel = Panel(stage, "DragDiscoverPanel", false);
            Label(dragPanel, "DragDiscoverText", "怪しい薬だ…");

            GameObject description = Panel(stage, "Description");
            Label(description, "DescriptionText", "夫の不倫の証拠を探しだせ！");
            Button(description, "CloseDescription", 0, -300, m, "CloseDescription");
            GameObject tutorial = Panel(stage, "Tutorial", false);
            Button(tutorial, "TutorialPanel", 0, -300, m, "TutorialPanel");

            GameObject clear = Obj("ClearAnimation", stage, active: false);
            Picture(clear, "ClearImage", "matui_clear");
            clear.Add<MatuiFinishAnimation>();
            // The clear animation names Clear at the end of its 2 s and is marked default, but the
            // object starts inactive.
            clear.Add<Animator>().AddState("MatuiClearAnimation", 2f, (2f, "Clear")).AsDefault();

            GameObject opening = Obj("Opening", stage, active: false);
            Label(opening, "OpeningText", "今日こそ夫の不倫の証拠を掴んでやる…");
            opening.Add<MatuiStartAnimation>();
            opening.Add<Animator>().AddState("MatuiOpening", 2f, (2f, "OpeningFinish")).AsDefault();

            m.Set("_openingObject", opening).Set("_enemyObjectsTransform", hokoris.transform).Set("_enemyObjectPrefab", hokori)
                .Set("_dragDiscoverPanel", dragPanel).Set("_clearAnimationObject", clear).Set("_descriptionObject", description)
                .Set("_tutorial", tutorial).Set("_matuiMessage", message).Set("_questionMark", Obj("QuestionMark", stage, -300, -300, false))
                .Set("_dustbox", dustbox).Set("_kusuri", kusuri).Set("_woman", woman).Set("_fox", fox)
                .Set("_foxImage", foxImage).Set("_matui", matui);
        }
    }
}
