using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("Samura")]
        static void Samura()
        {
            GameObject stage = StageFrame();
            var m = Obj("SamuraSceneManager").Add<SamuraSceneManager>();

            // The prefab: an inactive template the manager copies, kept far from the play area.
            GameObject panel = Panel(null, "SlideCollisionPanel", false, 5000, 5000);
            panel.Add<SlideCollisionPanel>();
            panel.Box(150, 150);
            GameObject slide = Obj("SlidePanels", stage);

            // The timing zone sits on the panels' path (y -620); a tap anywhere checks it.
            GameObject zone = Obj("TimingZone", stage, -600, -620);
            zone.Box(150, 300);
            var timing = zone.Add<TimingTapCollision>();
            timing.Set("_tapObject", Button(stage, "TapCheck", timing, "TapCheck"));
            Button(stage, "SetSpeed", 400, 300, m, "SetSpeed");

            GameObject over = Panel(stage, "GameOverPanel", false);
            Button(over, "GameOverFinish", 0, -300, m, "GameOverFinish");
            GameObject clear = Panel(stage, "ClearPanel", false);
            Button(clear, "ClearFinish", 0, -300, m, "ClearFinish");
            m.Set("_slidePanelPrefab", panel).Set("_slideObjectTransform", slide.transform)
                .Set("_clearPanel", clear).Set("_gameOverPanel", over);
        }
    }
}
