/*
 * Builds the Narumiya scene around a NarumiyaSceneManager; each button here calls back one of its
 * methods by name, and Set hands it pictures under its field names. The two curtains and the
 * Narumiya picture start hidden. The result panel holds win and lose images, and all three start
 * inactive.
 */
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("Narumiya")]
        static void Narumiya()
        {
            GameObject stage = StageFrame();
            var m = Obj("NarumiyaSceneManager").Add<NarumiyaSceneManager>();

            Button(stage, "CurtainEvent", 0, 500, m, "CurtainEvent");
            m.Set("curtain1", Picture(stage, "Curtain1", "curtain", -200, 500, false).gameObject)
                .Set("curtain2", Picture(stage, "Curtain2", "curtain", 200, 500, false).gameObject)
                .Set("narumiya", Picture(stage, "Narumiya", "narumiya", 0, 500, false).gameObject);

            GameObject tv = Picture(stage, "TvScreen", "tv_screen", 0, 0).gameObject;
            // The scale tween ends at zero, so playing it shrinks the TV away. ConsentEvent
            // receives the TV object as its argument, and RemoteEvent receives the remote's shake
            // tween.
            tv.Tween<uTools.TweenScale>(1f).to = Vector3.zero;
            m.Set("consento", Button(stage, "ConsentEvent", 300, -100, m, "ConsentEvent", tv));
            GameObject remote = Picture(stage, "Remote", "remote", -300, -300).gameObject;
            Button(remote, "RemoteEvent", m, "RemoteEvent", remote.Tween<uTools.TweenShake>(0.5f));
            Button(stage, "StartButtonAction", 0, -600, m, "StartButtonAction");

            GameObject result = Obj("ResultPanel", stage, active: false);
            m.Set("resultPanel", result)
                .Set("winImage", Picture(result, "WinImage", "narumiya_win", active: false).gameObject)
                .Set("loseImage", Picture(result, "LoseImage", "narumiya_lose", active: false).gameObject);
        }
    }
}
