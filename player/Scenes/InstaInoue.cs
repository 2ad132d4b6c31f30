/*
 * Builds the driving stage on the shared frame. A road, a hidden enemy template, a car and a
 * hidden group of three tappable foxes share Stage's coordinates. Hold buttons send Down and Up
 * calls to the manager for steering and the accelerator. Labels, a win panel, a lose panel and a
 * clear screen wait hidden. A description panel, an opening text with a type-out effect, a
 * tutorial panel and a one-time invincibility panel each have a close or tap button. At the end,
 * all of these objects are assigned to the manager's private fields in one chain.
 */
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        /// <summary>The drive (versions 1 and 2 through InstaInoueSceneManager._sceneVersion).</summary>
        [Scene("InstaInoue")]
        static void InstaInoue()
        {
            GameObject stage = StageFrame();
            var m = Obj("InstaInoueSceneManager").Add<InstaInoueSceneManager>();

            // Road, enemies and car share the stage's coordinates (road x -300..300).
            RawImage road = Picture(stage, "Road", "road");
            GameObject enemies = Obj("Enemies", stage);
            // The enemy starts hidden at y = 1500 and is assigned as _enemyPrefab. Enemies is a
            // separate, empty parent that is passed as _enemyTransform.
            GameObject enemy = Picture(stage, "Enemy", "enemy", 0, 1500, false).gameObject;
            enemy.Add<EnemyObject>();
            // Both the position and the rotation tween stay disabled on the template.
            enemy.Tween<uTools.TweenPosition>();
            enemy.Tween<uTools.TweenRotation>();
            enemy.Box(200, 200);
            RawImage car = Picture(stage, "Car", "car", 0, -400);
            car.gameObject.Add<CarObject>();
            car.gameObject.Box(100, 200);
            // The car's 1 s tween moves it to y = 1300, starting from y = -400, and it waits to be
            // enabled.
            car.gameObject.Tween<uTools.TweenPosition>(1f).to = new Vector3(0, 1300, 0);

            GameObject foxes = Obj("FoxGroup", stage, 0, 1100, false);
            foxes.Add<FoxGroup>();
            for (int i = 0; i < 3; i++)
            {
                // i = 0, 1, 2 gives x = -200, 0, 200 inside the hidden group at y = 1100.
                GameObject fox = Picture(foxes, "Fox" + (i + 1), "fox", -200 + 200 * i, 0).gameObject;
                // No Image is added here because Picture already gave the fox a RawImage; the
                // click calls Tap on the fox's own EnemyTapFoxObject.
                Wire(fox.Add<Button>().onClick, fox.Add<EnemyTapFoxObject>(), "Tap");
                fox.Tween<uTools.TweenPosition>();
                fox.Tween<uTools.TweenRotation>();
                fox.Box(150, 150);
            }

            // "Left" becomes the calls LeftDown and LeftUp; see InoueHold.
            InoueHold(stage, "LeftButton", -400, -800, m, "Left");
            InoueHold(stage, "RightButton", -200, -800, m, "Right");
            InoueHold(stage, "AccelButton", 400, -800, m, "Accel");
            Text length = Label(stage, "LengthText", "500m", 350, 700);
            Text telop1 = Label(stage, "Telop1", "安全運転で家に帰ろう", 0, 600, false);
            Text telop2 = Label(stage, "Telop2", "キツネの大群に気をつけろ", 0, 600, false);

            GameObject win = Obj("WinPanel", stage, active: false);
            GameObject lose = Obj("LosePanel", stage, active: false);
            GameObject loseImage = Picture(lose, "LoseImage", "inoue_lose", active: false).gameObject;
            GameObject fade = Panel(lose, "LoseFadePanel");
            // The panel starts fully transparent black.
            fade.GetComponent<Image>().color = new Color(0, 0, 0, 0);
            var dark = fade.Tween<uTools.TweenAlpha>(1f);
            dark.from = 0;
            // The fade tween is enabled but sits under the inactive LosePanel, so it can't update
            // until the panel is shown.
            dark.enabled = true;
            GameObject clear = Obj("Clear", stage, active: false);
            Picture(clear, "ClearImage", "inoue_clear");
            GameObject confetti = Obj("Kamihubuki", clear);
            confetti.Add<Image>();
            // This overload puts the button at the clear screen's origin.
            Button(clear, "FinishAndResult", m, "FinishAndResult");

            GameObject description = Panel(stage, "Description");
            Label(description, "DescriptionText", "無事に家に辿り着け！");
            Button(description, "CloseDescription", 0, -300, m, "CloseDescription");
            GameObject tutorial = Panel(stage, "Tutorial", false);
            Button(tutorial, "tutorialPanel1", 0, -300, m, "tutorialPanel1");

            GameObject opening = Panel(stage, "Opening");
            Text text = Label(opening, "OpeningText", "今日は早く家に帰りたい…");
            text.gameObject.Add<TextLikeTypeEffect>();
            // Set returns the InoueStartAnimation, so start is the target of the skip button
            // below; its field receives the type-out component added just above.
            var start = opening.Add<InoueStartAnimation>().Set("_openingText", text.GetComponent<TextLikeTypeEffect>());
            Button(opening, "OpeningFinishTap", start, "OpeningFinishTap");

            GameObject muteki = Panel(stage, "MutekiPanel", false);
            Label(muteki, "MutekiText", "一度だけ無敵！");
            Button(muteki, "MutekiPanelClose", 0, -300, m, "MutekiPanelClose");

            // enemies.transform is passed as a Transform; Set's Convert returns it unchanged
            // provided the field's type accepts it.
            m.Set("_road", road).Set("_car", car).Set("_enemyPrefab", enemy).Set("_enemyTransform", enemies.transform)
                .Set("_winPanelObject", win).Set("_losePanelObject", lose).Set("_foxGroup", foxes).Set("_kamihubuki", confetti)
                .Set("_clearObject", clear).Set("_lengthText", length).Set("_descriptionObject", description)
                .Set("_telop1", telop1).Set("_telop2", telop2).Set("_tutorial", tutorial)
                .Set("_loseFadePanelObject", fade).Set("_loseImageObject", loseImage).Set("_mutekiPanel", muteki);
        }

        /// <summary>A hold button: finger down calls target.{method}Down, release {method}Up.</summary>
        static void InoueHold(GameObject parent, string name, float x, float y, Object target, string method)
        {
            // Panel takes active before x and y, unlike Obj and Label, so true is passed
            // explicitly here.
            GameObject g = Panel(parent, name, true, x, y);
            var hold = g.Add<HoldButton>();
            // With a null target neither call is wired.
            Wire(hold.onDown, target, method + "Down");
            Wire(hold.onUp, target, method + "Up");
        }
    }
}
