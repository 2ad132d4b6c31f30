/*
 * Builds the UI that every stage shares and returns an empty "Stage" object for the stage's own
 * content. The canvas children are created in a fixed order, with Stage first and then the header,
 * the start overlay and the finish screen. Stage is therefore the canvas's first child and is
 * drawn beneath everything created after it. Each private field of the header, start and finish
 * managers is filled through Set by its declared name, so every string must match a field or
 * property in those classes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>Win backgrounds in StageFinishManager's list order, then the lose one.</summary>
        static readonly string[] FinishBackgrounds =
        {
            "win_yamasio", "win_inoue", "win_matui", "win_yasumura", "win_sakaguti", "win_yamasio2",
            "win_toyoda", "win_akira", "win_inoue2", "win_aska", "lose",
        };

        /// <summary>
        /// The frame every stage scene holds: the header (with its AdStirVideoHelper), the stage start
        /// overlay, the finish screen (with TwitterShare) and the ad objects. Returns the object the
        /// stage's own content goes under, drawn below the frame.
        /// </summary>
        static GameObject StageFrame()
        {
            Common();
            Ads();
            GameObject canvas = Canvas();
            // Made before the header, start overlay and finish screen so that it comes first among
            // the canvas's children and is drawn under them.
            GameObject stage = Obj("Stage", canvas);

            // The header sits 850 px above the canvas centre.
            GameObject header = Obj("Header", canvas, 0, 850);
            header.Add<AdStirVideoHelper>();
            var h = header.Add<GameSceneHeaderManager>();
            h.Set("_stateTitleText", Label(header, "StageTitle"));
            GameObject menuButton = Button(header, "MenuPanelOpen", -450, 0, h, "MenuPanelOpen");
            Obj("Pressed", menuButton, active: false);
            GameObject sound = Button(header, "SoundButton", 450, 0, h, "SoundButton");
            Obj("OffMark", sound, active: false);
            h.Set("_menuButton", menuButton).Set("_soundButton", sound);

            // The -850 offset cancels the header's +850, so the panels are centred on the canvas
            // even though they live under the header.
            GameObject panels = Obj("Panels", header, 0, -850);
            GameObject menu = Panel(panels, "MenuPanel", false);
            Button(menu, "MenuPanelClose", 0, 300, h, "MenuPanelClose");
            Button(menu, "HintSelectPanelOpen", 0, 100, h, "HintSelectPanelOpen");
            Button(menu, "RetryButton", 0, -100, h, "RetryButton");
            Button(menu, "StageSelectButton", 0, -300, h, "StageSelectButton");

            GameObject confirm = Panel(panels, "HintConfirmPanel", false);
            // The select panel is a child of the confirm panel, so it can be seen only while the
            // confirm panel is active as well.
            GameObject select = Obj("HintSelectPanel", confirm, active: false);
            GameObject special = Button(select, "HintSpecial", 0, -200, h, "HintSpecial");
            // Button has no active parameter, so the special hint button is built and then
            // switched off; the header manager still gets it as _hintSpecial.
            special.SetActive(false);
            h.Set("_hint1", Button(select, "Hint1", 0, 200, h, "Hint1"))
                .Set("_hint2", Button(select, "Hint2", 0, 0, h, "Hint2"))
                .Set("_hint3", Button(select, "Hint3", 0, -200, h, "Hint3"))
                .Set("_hintSpecial", special)
                .Set("_hintPrepareCheck", Label(select, "HintPrepareCheck", "動画の準備中です", 0, 350).gameObject);
            Button(confirm, "HintConfirmCancel", 0, -400, h, "HintConfirmCancel");
            // HintOKCancel is an empty, inactive object made only so that it can be assigned to
            // its field.
            h.Set("_hintConfirmPanel", confirm).Set("_hintSelectPanel", select)
                .Set("_hintOKCancel", Obj("HintOKCancel", confirm, active: false));

            GameObject hint = Panel(panels, "HintPanel", false);
            h.Set("_hint", Label(hint, "HintText"));
            Button(hint, "HintClose", 0, -300, h, "HintClose");
            GameObject sleep = Panel(panels, "SleepPanel", false);
            Label(sleep, "SleepText", "まだ遊んでる？");
            Button(sleep, "CloseSleepPanel", 0, -200, h, "CloseSleepPanel");
            h.Set("_menuPanel", menu).Set("_hintPanel", hint).Set("_sleepModePanel", sleep).Set("_panels", panels);

            GameObject start = Panel(canvas, "StageStart");
            var s = start.Add<StageStartManager>();
            Text title = Label(start, "StageStartTitle");
            // The slide runs from x = -1080 to x = 0 at a fixed 800 x 200 size, which moves the
            // title in from the left.
            var slide = title.gameObject.Tween<uTools.TweenRect>();
            slide.from = new Rect(-1080, 0, 800, 200);
            slide.to = new Rect(0, 0, 800, 200);
            // Enabled again after Tween disabled it, so the slide starts by itself.
            slide.enabled = true;
            s.Set("_titleTextObject", title.gameObject).Set("_titleText", title);
            start.Add<Animator>().AddState("StageStartAnimation", 1.5f, (1.5f, "StartAnimationCallBack")).AsDefault();

            GameObject finish = Obj("StageFinish", canvas);
            var f = finish.Add<StageFinishManager>();
            finish.Add<TwitterShare>();
            // Result starts inactive, which hides every button and image built under it until it
            // is shown.
            GameObject active = Obj("Result", finish, active: false);
            f.Set("_active", active)
                .Set("_backGroundObject", Picture(active, "FinishBackground").gameObject)
                .Set("_backGroundTextureList", FinishBackgrounds.Select(Tex))
                .Set("_win", Obj("Win", active, active: false))
                .Set("_lose", Label(active, "Lose", "GAME OVER", active: false).gameObject);
            Button(active, "RetryButton", -300, -600, f, "RetryButton");
            Button(active, "StageSelectButton", 0, -600, f, "StageSelectButton");
            Button(active, "HintButton", 300, -600, f, "HintButton");
            GameObject tweet = Button(active, "TweetButton", 0, -800, f, "TweetButton");
            // The tweet button is created and then hidden, while still being wired and assigned to
            // _tweetButton.
            tweet.SetActive(false);
            GameObject review = Panel(finish, "ReviewPanel", false);
            Button(review, "ReviewOpenURL", 0, 0, f, "ReviewOpenURL");
            Button(review, "ReviewPanelClose", 0, -200, f, "ReviewPanelClose");
            GameObject dummy = Obj("FinishTimer", finish);
            // A 0.5 s position tween on an empty object that stays disabled after creation; it
            // serves only to time the onFinished callback wired next.
            var timer = dummy.Tween<uTools.TweenPosition>(0.5f);
            // InitAfter is called only when that tween is enabled and finishes.
            Wire(timer.onFinished, f, "InitAfter");
            f.Set("_tweetButton", tweet).Set("_reviewPanel", review).Set("_dummyObject", dummy);
            return stage;
        }
    }
}
