/*
 * Adds the hotel stage to the shared frame: a runner, a cat below a garbage container and a
 * climber above a banana peel. Each one has animator states selected by a parameter value. An
 * invisible button sits exactly over each of the cat, the container, the climber and the peel, and
 * calls the script on the cat or the climber. The scene manager is made at the root, outside
 * Stage, and receives the runner, the climber, the cat and the start button.
 */
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("Hotel")]
        static void Hotel()
        {
            GameObject stage = StageFrame();
            var m = Obj("HotelSceneManager").Add<HotelSceneManager>();

            // The runner starts 20 px (2 s at 10 px/s) short of the edge, Screen.width / 2 - 50.
            GameObject runner = Picture(stage, "TargetPerson", "target_person", -70, 0).gameObject;
            runner.Add<TargetPersonScript>();
            // The two states are told apart by jumpState 1 and 2, and both name JumpComplete at
            // the end of their 1 s.
            runner.Add<Animator>().AddState("TargetPersonJump", 1f, (1f, "JumpComplete")).When("jumpState", 1)
                .AddState("TargetPersonFall", 1f, (1f, "JumpComplete")).When("jumpState", 2);

            GameObject garbage = Picture(stage, "GarbageContainer", "garbage_container", 300, 500).gameObject;
            garbage.Add<Animator>().AddState("GarbageFall", 1f).When("isGarbageFall", 1);
            GameObject cat = Picture(stage, "Cat", "cat", 300, 300).gameObject;
            // Set returns the CatScript, so c is the script that the two buttons below call.
            var c = cat.Add<CatScript>().Set("garbageContainer", garbage);
            cat.Add<Animator>().AddState("CatFall", 1f, (1f, "CatFallAnimationComplete")).When("isFall", 1);
            // The button is placed at the cat's own position (300, 300), so tapping the cat taps
            // it.
            Button(stage, "CatButtonAction", 300, 300, c, "CatButtonAction");
            Button(stage, "GarbageAction", 300, 500, c, "GarbageAction");

            GameObject banana = Picture(stage, "BananaPeel", "banana_peel", -300, -300).gameObject;
            banana.Add<Animator>().AddState("BananaPeelFall", 1f).When("isFall", 1);
            GameObject climber = Picture(stage, "ClimbingPerson", "climbing_person", -300, 300).gameObject;
            var p = climber.Add<ClimbingPersonScript>().Set("bananaPeel", banana);
            climber.Add<Animator>().AddState("ClimbDown", 1f, (1f, "ClimbingPersonFallComplete")).When("isClimbDown", 1)
                .AddState("LayDown", 1f).When("isLayDown", 1);
            // Like the cat's buttons, these two sit on the climber (-300, 300) and the peel (-300,
            // -300).
            Button(stage, "ClimbingPersonAction", -300, 300, p, "ClimbingPersonAction");
            Button(stage, "BananaPeelAction", -300, -300, p, "BananaPeelAction");

            // Button returns its GameObject, so that object is what startButton receives.
            m.Set("targetPerson", runner).Set("climbingObject", climber).Set("catObject", cat)
                .Set("startButton", Button(stage, "StartButtonAction", 0, -600, m, "StartButtonAction"));
        }
    }
}
