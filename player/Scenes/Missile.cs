/*
 * Builds a two-part stage. In Stage1 three pieces can be dragged and swapped, and a start button
 * sits below them. Stage2 starts hidden and holds a countdown label and a tap target. Leads makes
 * hidden result pictures. Each of them, once shown, calls a manager method of its own name.
 */
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("Missile")]
        static void Missile()
        {
            GameObject stage = StageFrame();
            var m = Obj("MissileSceneManager").Add<MissileSceneManager>();

            // Stage2 starts hidden while Stage1 is visible.
            GameObject one = Obj("Stage1", stage), two = Obj("Stage2", stage, active: false);
            GameObject Piece(string name, float x)
            {
                GameObject g = Picture(one, name, name, x, 0).gameObject;
                g.Add<ItemSwapDragManager>();
                g.Box();
                return g;
            }
            // The texture names are lower case and differ from the field names, for example
            // "untimissile" for _untiMissile.
            m.Set("_trump", Piece("trump", -300)).Set("_superMan", Piece("superman", 0)).Set("_untiMissile", Piece("untimissile", 300));
            Button(one, "StartButton", 0, -500, m, "StartButton");

            // Each result object scales in for 1 s once shown, then calls the manager's method of its name.
            GameObject Leads(GameObject parent, string method)
            {
                // "GameOver" gives an object named GameOver that uses the texture
                // "missile_gameover", at y = 300, hidden.
                GameObject g = Picture(parent, method, "missile_" + method.ToLower(), 0, 300, false).gameObject;
                var t = g.Tween<uTools.TweenScale>(1f);
                t.from = Vector3.zero;
                t.enabled = true;
                Wire(t.onFinished, m, method);
                return g;
            }
            // GameOver and NextStage are children of Stage1, and Clear goes under Stage2.
            m.Set("_stage1", one).Set("_stage2", two)
                .Set("_gameOver", Leads(one, "GameOver"))
                .Set("_nextStage", Leads(one, "NextStage"))
                .Set("_timeText", Label(two, "TimeText", "60", 0, 600));
            Button(two, "CollisionTap", 0, 0, m, "CollisionTap");
            // Clear is created after CollisionTap, so it comes later in Stage2 and is drawn over
            // the tap target.
            m.Set("_clear", Leads(two, "Clear"));
        }
    }
}
