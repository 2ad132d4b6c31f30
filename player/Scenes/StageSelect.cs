/*
 * Builds the stage-select screen for StageSelectSceneManager. Ten stage buttons sit in a row at
 * 900-unit steps inside Contents, with a to-be-continued panel after the last one. The screen also
 * has left and right buttons, a sound toggle, a row of test-stage buttons, and recommend,
 * description and sleep panels. Each button calls the manager method that has its own name. Common
 * and Ads run first, so the sound, fade and ad objects exist even when this scene is the first one
 * loaded.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The ten stage buttons in list order, each wired to its handler.</summary>
        static readonly string[] StageButtons =
        {
            "MountainCherryButton", "InstaInoueButton", "MatuiButton", "YasumuraButton", "SakagutiButton",
            "MountainCherryButton2", "ToyotagiinButton", "AkiraButton", "InstaInoueButton2", "AskaButton",
        };

        /// <summary>
        /// These are placed as a small row at y -800, apart from the scrolled stage list.
        /// </summary>
        static readonly string[] TestStageButtons =
        {
            "HotelButton", "NarumiyaButton", "HukuyamaButton", "KeisukeButton", "MissileButton",
            "NasuDButton", "ObokataButton", "StalkerButton", "SamuraButton",
        };

        [Scene("StageSelect")]
        static void StageSelect()
        {
            Common();
            Ads();
            GameObject canvas = Canvas();
            var m = Obj("StageSelectSceneManager").Add<StageSelectSceneManager>();
            m.Set("_backGround", Picture(canvas, "Background", "stageselect_background"));

            GameObject contents = Obj("Contents", canvas);
            var stages = new List<GameObject>();
            // A single Grey material instance and a half-grey tint go on every stage button, so
            // all stages start looking alike. Each stage button also gets a ClearMark child that
            // starts hidden.
            var locked = new Material { name = "Grey" };
            for (int i = 0; i < StageButtons.Length; i++)
            {
                // Button i sits at x 900i: 0, 900 and so on up to 8100 for the tenth stage.
                GameObject b = Button(contents, StageButtons[i], 900 * i, 0, m, StageButtons[i]);
                b.GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f, 1f);
                b.GetComponent<Image>().material = locked;
                Obj("ClearMark", b, active: false);
                stages.Add(b);
            }
            GameObject more = Obj("ToBeContinuePanel", canvas, active: false);
            // With ten stages this is x 9000, exactly one step past the last button.
            more.transform.localPosition = new Vector3(900 * StageButtons.Length, 0, 0);
            m.Set("_StageList", stages).Set("_contentsObject", contents)
                .Set("panelRectTransform", contents.transform).Set("_toBeContinuePanel", more);

            m.Set("_leftButton", Button(canvas, "LeftButton", -450, 0, m, "LeftButton"))
                .Set("_rightButton", Button(canvas, "RightButton", 450, 0, m, "RightButton"));
            GameObject sound = Button(canvas, "SoundButton", 400, 850, m, "SoundButton");
            Obj("OffMark", sound, active: false);
            m.Set("_soundButton", sound);

            Button(canvas, "LineSNSButton", -400, -700, m, "LineSNSButton");
            // Test buttons are 100 apart from x -400, so the ninth sits at x 400.
            for (int i = 0; i < TestStageButtons.Length; i++)
                Button(canvas, TestStageButtons[i], -400 + 100 * i, -800, m, TestStageButtons[i]);

            Button(canvas, "RecommendOpen", 400, -700, m, "RecommendOpen");
            GameObject recommend = Panel(canvas, "RecommendPanel", false);
            Button(recommend, "RecommendClose", m, "RecommendClose");
            m.Set("_recommendPanel", recommend);

            GameObject description = Panel(canvas, "DescriptionPopup", false);
            m.Set("_descriptionPopup", description).Set("_descriptionText", Label(description, "DescriptionText"));
            Button(description, "DescriptionClose", 0, -200, m, "DescriptionClose");

            GameObject sleep = Panel(canvas, "SleepPanel", false);
            Label(sleep, "SleepText", "まだ遊んでる？");
            Button(sleep, "CloseSleepPanel", 0, -200, m, "CloseSleepPanel");
            m.Set("_sleepModePanel", sleep);
        }
    }
}
