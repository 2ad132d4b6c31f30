/*
 * Builds the same stage in code for two registered scenes, which differ only in the manager
 * component they attach. The stage has a background that fades in, a Characters group with its
 * animation, four direction buttons, hidden clear and game-over containers, a tutorial panel and
 * an opening animation. ReporterStage creates each object in turn. Chained Set calls hand the
 * manager the objects it uses, pairing each member name with the object built for it.
 */
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("Yasumura")]
        static void Yasumura() => ReporterStage(Obj("YasumuraSceneManager").Add<YasumuraSceneManager>());

        /// <summary>The same scene with AkiraSceneManager; the shared animation scripts find it by the scene's name.</summary>
        [Scene("Akira100Percent")]
        static void Akira() => ReporterStage(Obj("AkiraSceneManager").Add<AkiraSceneManager>());

        /// <summary>
        /// Takes a YasumuraSceneManager, so the AkiraSceneManager subclass gets an identical stage
        /// with no second builder.
        /// </summary>
        static void ReporterStage(YasumuraSceneManager m)
        {
            GameObject stage = StageFrame();
            GameObject morning = Picture(stage, "BackGroundMorning", "yasumura_morning").gameObject;
            // The picture's alpha starts at 0, and the tween set up below runs it from 0 to 1, so
            // the morning background fades in rather than showing at once.
            morning.GetComponent<RawImage>().color = new Color(1, 1, 1, 0);
            var dawn = morning.Tween<uTools.TweenAlpha>(1f);
            dawn.from = 0;
            dawn.to = 1;

            // The characters are siblings: the manager reorders them by y.
            GameObject chars = Obj("Characters", stage);
            chars.Add<YasumuraAnimation>();
            // The increase state fires its Finish event at 1.5. The Animator is disabled here, so
            // the state does not run until something enables it.
            chars.Add<Animator>().AddState("YasumuraIncreaseAnimation", 1.5f, (1.5f, "Finish")).enabled = false;
            // The reporter starts inactive and carries a position tween. The same object is
            // registered below as _enemyChara.
            GameObject reporter = Obj("EnemyChara", chars, active: false);
            reporter.Tween<uTools.TweenPosition>(1f);
            m.Set("_ladyChara", Obj("LadyChara", chars, 40, -90))
                .Set("_playerChara", Obj("PlayerChara", chars, active: false))
                .Set("_playerChara_2", Obj("PlayerChara_2", chars, active: false))
                .Set("_playerChara2", Obj("PlayerChara2", chars))
                .Set("_playerChara2_2", Obj("PlayerChara2_2", chars, active: false))
                .Set("_enemyChara", reporter)
                .Set("_enemyChara_2", Obj("EnemyChara_2", chars, active: false))
                .Set("_enemyChara_3", Obj("EnemyChara_3", chars, active: false))
                .Set("_charactersTransform", chars.transform).Set("_backGroundMorning", morning)
                .Set("_countText", Label(stage, "CountText", "3", 0, 600));

            // The four buttons form a cross around (0, -600). Up and Down sit 150 above and below
            // that point, Left and Right 300 to each side. Each button calls the manager method of
            // the same name.
            Button(stage, "UpButton", 0, -450, m, "UpButton");
            Button(stage, "DownButton", 0, -750, m, "DownButton");
            Button(stage, "LeftButton", -300, -600, m, "LeftButton");
            Button(stage, "RightButton", 300, -600, m, "RightButton");

            // Clear and GameOver start inactive. The manager gets both containers and their parts
            // so it can reveal them later.
            GameObject clear = Obj("Clear", stage, active: false);
            Picture(clear, "ClearImage", "yasumura_clear");
            Button(clear, "ClearClose", 0, -500, m, "ClearClose");
            GameObject over = Obj("GameOver", stage, active: false);
            Label(over, "GameOverText", "撮られた！");
            GameObject fade = Panel(over, "GameOverFade");
            // Only the start value of this alpha tween is set, to 0.
            fade.Tween<uTools.TweenAlpha>(0.5f).from = 0;
            m.Set("_clearObject", clear).Set("_kamihubuki", Obj("Kamihubuki", clear)).Set("_gameOverObject", over)
                .Set("_gameOverImageObject", Picture(over, "GameOverImage", "yasumura_gameover", active: false).gameObject)
                .Set("_gameOverFadeObject", fade);

            // The tutorial panel is built with false, unlike Panel(over, ...) above, and the
            // manager receives it as _tutorial.
            GameObject tutorial = Panel(stage, "Tutorial", false);
            Label(tutorial, "TutorialText", "記者と同じ場所に立って隠れよう");
            Button(tutorial, "TutorialPanel", 0, -300, m, "TutorialPanel");
            m.Set("_tutorial", tutorial);

            GameObject opening = Obj("Opening", stage);
            Label(opening, "OpeningText", "記者が迫ってくる…！");
            var o = opening.Add<yasumuraOpeningAnimation>();
            // The opening state fires BGMDotabata at 0.5 and Finish at 2.
            opening.Add<Animator>().AddState("YasumuraOpening", 2f, (0.5f, "BGMDotabata"), (2f, "Finish")).AsDefault();
            // This button targets the opening animation component rather than the manager, so a
            // tap calls that component's FinishTapSpeedInstantly.
            Button(opening, "FinishTapSpeedInstantly", o, "FinishTapSpeedInstantly");
        }
    }
}
