/*
 * Builds both MountainCherry stages with one method, branching on the active scene's name. Both
 * stages have the car and its three door buttons, a confirm pop-up, a pick-up pop-up, an animated
 * finish screen with sets of textures, clear and game-over images, a two-step tutorial, a black
 * fade panel and an opening with a skip button. Only MountainCherry2 adds two fox-head spots with
 * hidden draggable fox heads, two drop targets and an animated trap. In stage 1 the manager fields
 * for those objects aren't set at all. Texture lists are passed as sequences of blank named
 * textures, and Set copies them into the fields' list types.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>Blank textures prefix0..prefix(n-1), in list order.</summary>
        static Texture2D[] CherryTextures(string prefix, int n) => Enumerable.Range(0, n).Select(i => Tex(prefix + i)).ToArray();

        /// <summary>Stage 1 (doors only) and stage 2 (adds the fox heads, the two targets and the trap).</summary>
        [Scene("MountainCherry"), Scene("MountainCherry2")]
        static void MountainCherry()
        {
            GameObject stage = StageFrame();
            var m = Obj("MountainCherrySceneManager").Add<MountainCherrySceneManager>();

            GameObject car = Picture(stage, "Car", "car", 0, 300).gameObject;
            Button(car, "FrontDoor", -150, 0, m, "FrontDoor");
            Button(car, "BackDoor", 50, 0, m, "BackDoor");
            Button(car, "TrunkDoor", 250, 0, m, "TrunkDoor");
            // Four textures in this order, so the first is the closed car and the others match the
            // front, back and trunk doors.
            m.Set("_carObject", car).Set("_carTextureList", new[] { "car", "car_front", "car_back", "car_trunk" }.Select(Tex));

            // Both scene names run this method, so the active scene's name decides whether the
            // stage 2 objects are built.
            if (SceneManager.GetActiveScene().name == "MountainCherry2")
            {
                var fox = new GameObject[2];
                var item = new GameObject[2];
                for (int i = 0; i < 2; i++)
                {
                    string n = i == 0 ? "" : "2";
                    // n is "" for i = 0 and "2" for i = 1, giving GetFoxDiscocer at (-400, 700)
                    // and GetFoxDiscocer2 at (400, 0).
                    fox[i] = Button(stage, "GetFoxDiscocer" + n, i == 0 ? -400 : 400, i == 0 ? 700 : 0, m, "GetFoxDiscocer" + n);
                    // The inner button sits at its parent's origin and starts hidden.
                    Button(fox[i], "GetFoxheadobject" + n, m, "GetFoxheadobject" + n).SetActive(false);
                    // The two fox heads start hidden at (-100, -800) and (100, -800), each
                    // draggable and with the default collider.
                    item[i] = Picture(stage, "foxhead" + n, "foxhead", i == 0 ? -100 : 100, -800, false).gameObject;
                    item[i].Add<DragControlMountainCherryManager>();
                    item[i].Box();
                }
                GameObject lawyer = CherryTarget(stage, "lawyer", -250), player = CherryTarget(stage, "player", 250);
                GameObject trap = Picture(stage, "TrapFox", "trapfox", 0, -100).gameObject;
                trap.Add<TrapFox>();
                // The 1.5 s trap state names Trap at 0.7 s and End at 1.5 s.
                trap.Add<Animator>().AddState("trapfox", 1.5f, (0.7f, "Trap"), (1.5f, "End"));
                m.Set("_foxCollision", fox[0]).Set("_foxCollision2", fox[1]).Set("_foxItemObject", item[0]).Set("_foxItemObject2", item[1])
                    .Set("_lawyerObject", lawyer).Set("_playerObject", player).Set("_trapAnimationObject", trap);
            }

            GameObject popup = Panel(stage, "SelectConfirmPopup", false);
            m.Set("_SelectConfirmPopup", popup)
                .Set("_SelectConfirmPopupTitle", Label(popup, "SelectConfirmTitle", "", 0, 200))
                .Set("_SelectConfirmPopupDescription", Label(popup, "SelectConfirmDescription"));
            Button(popup, "SelectPopupOK", -200, -200, m, "SelectPopupOK");
            Button(popup, "SelectPopupCancel", 200, -200, m, "SelectPopupCancel");
            GameObject tibetto = Panel(stage, "TibettoGetPopup", false);
            Label(tibetto, "TibettoGetText", "チベットスナギツネを手に入れた！");
            Button(tibetto, "GetTibettoClose", 0, -200, m, "GetTibettoClose");

            // The result: car, scoop photo and newspaper; its clips end the stage.
            GameObject finish = Obj("Stage2Finish", stage, active: false);
            finish.Add<MountainCherry2FinishAnimaion>();
            finish.Add<MountainCherrySound>();
            // Each 2 s state names a sound method at 0.5 s and its ending method at 2 s.
            finish.Add<Animator>().AddState("MountainCherry2Clear", 2f, (0.5f, "VictorySound"), (2f, "Clear"))
                .AddState("MountainCherry2GameOver", 2f, (0.5f, "Shatter"), (2f, "GameOver"));
            m.Set("_stage2FinishObject", finish)
                .Set("_finishCarObject", Picture(finish, "FinishCar").gameObject)
                .Set("_finishScoopPhotoObject", Picture(finish, "ScoopPhoto", null, 0, 400).gameObject)
                .Set("_finishScoopNewsPaperObject", Picture(finish, "ScoopNewsPaper", null, 0, -400).gameObject)
                .Set("_finishCarTextureList", CherryTextures("finishcar", 8))
                .Set("_finishScoopPhotoTextureList", CherryTextures("scoop", 6))
                .Set("_finishScoopNewsPaperTextureList", CherryTextures("newspaper", 2));
            GameObject confetti = Obj("Kamihubuki", stage, active: false);
            confetti.Add<Image>();
            GameObject clear = Picture(stage, "ClearImage", "clear", active: false).gameObject;
            clear.Tween<uTools.TweenAlpha>().from = 0;
            // This Animator is given no states.
            clear.Add<Animator>();
            GameObject over = Picture(stage, "GameOverImage", "gameover", active: false).gameObject;
            over.Tween<uTools.TweenAlpha>().from = 0;
            m.Set("_kamihubuki", confetti).Set("_clearImageObject", clear).Set("_gameOverImageObject", over);

            GameObject tutorial = Obj("Tutorial", stage, active: false);
            var t = tutorial.Add<MountainCherryTutorialManager>();
            GameObject step1 = Panel(tutorial, "TutorialPanel1");
            Button(step1, "TapObject1", 0, -300, t, "TapObject1");
            GameObject step2 = Panel(tutorial, "TutorialPanel2", false);
            Button(step2, "TapObject2", 0, -300, t, "TapObject2");
            // The two panels are passed in step order as a GameObject array, which Set stores as
            // is when the field type accepts it and otherwise copies into a list.
            t.Set("_panelList", new[] { step1, step2 });

            GameObject black = Panel(stage, "BlackFadePanel");
            // Alpha 1 makes the panel fully opaque black over the stage content built before it.
            black.GetComponent<Image>().color = new Color(0, 0, 0, 1);
            // The 1 s fade to alpha 0 waits to be enabled.
            black.Tween<uTools.TweenAlpha>(1f).to = 0;

            GameObject opening = Obj("Opening", stage, active: false);
            GameObject ol = Picture(opening, "OLChara", "ol", 0, -200).gameObject;
            ol.Add<Animator>().AddState("OLCharaWalk", 1f).AsDefault();
            var o = opening.Add<MountainCherryStartAnimation>().Set("_olChara", ol);
            // The opening state names OLCharaStopAnimation at 1.5 s and EndAnimation at 2.5 s; the
            // OL's walk is its own state on its own Animator.
            opening.Add<Animator>().AddState("MountainCherryOpening", 2.5f, (1.5f, "OLCharaStopAnimation"), (2.5f, "EndAnimation")).AsDefault();
            // The skip button covers the opening's origin and calls the start animation component,
            // not the manager.
            Button(opening, "TapSkipOpening", o, "TapSkipOpening");
            m.Set("_openingObject", opening).Set("_blackFadePanel", black).Set("_tutorial", tutorial).Set("_tibettoGetPopup", tibetto);
        }

        /// <summary>A drop target: its first child is the fox head it gets, its tweens knock it over.</summary>
        static GameObject CherryTarget(GameObject stage, string name, float x)
        {
            // Both targets share y = -300; lawyer is at x = -250 and player at x = 250.
            GameObject g = Picture(stage, name, name, x, -300).gameObject;
            // The fox-head child starts hidden, 80 px above the target.
            Picture(g, "FoxHead", "foxhead", 0, 80, false);
            g.Box(150, 200);
            var fall = g.Tween<uTools.TweenPosition>(0.5f);
            fall.from = g.transform.localPosition;
            // from is read after Picture has placed the object, so for lawyer the fall runs from
            // (-250, -300) to (-250, -450) over 0.5 s.
            fall.to = fall.from + new Vector3(0, -150, 0);
            // Both tweens stay disabled until they are played.
            g.Tween<uTools.TweenRotation>(0.5f).to = new Vector3(0, 0, 90);
            return g;
        }
    }
}
