/*
 * Builds the Stalker scene, with StalkerGameManager on the signal picture. A scroll view's content
 * holds a pedestal drop target, the stalker and the girl. Below are two draggable items, a forward
 * button, a hidden road-cross button and a result panel. The stalker gets the pedestal, the signal
 * object as its game controller, and a speed of 100.
 */
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("Stalker")]
        static void Stalker()
        {
            GameObject stage = StageFrame();
            // The signal's animation calls SignalOnEvent on the manager beside it.
            GameObject signal = Picture(stage, "Signal", "signal", 350, 500).gameObject;
            var m = signal.Add<StalkerGameManager>();
            signal.Add<Animator>().AddState("SignalOn", 2f, (2f, "SignalOnEvent")).AsDefault();

            GameObject view = Obj("ScrollView", stage);
            GameObject content = Obj("Content", view);
            GameObject pedestal = Panel(content, "Pedestal", y: -250);
            pedestal.Add<SDroppable>();
            pedestal.Add<StopperScript>();
            // The pedestal item starts fully transparent, with no texture.
            Picture(pedestal, "PedestalItem").color = new Color(1, 1, 1, 0);

            // Only the stalker and the girl have colliders: any contact of the stalker loses.
            GameObject stalker = Picture(content, "Stalker", "stalker", -400, 0).gameObject;
            stalker.Box(100, 200);
            // global:: names the top-level Stalker type rather than this builder method of the
            // same name.
            stalker.Add<global::Stalker>().Set("droppableObject", pedestal).Set("gameController", signal).Set("stalkerSpeed", 100);
            GameObject girl = Picture(content, "Girl", "girl", 300, 0).gameObject;
            girl.Box(100, 200);

            Picture(stage, "Item1", "item1", -300, -600).gameObject.Add<SDraggable>();
            Picture(stage, "Item2", "item2", 300, -600).gameObject.Add<SDraggable>();
            Button(stage, "GameForwardEvent", -450, -400, m, "GameForwardEvent");
            GameObject cross = Button(stage, "RoadCrossEvent", 0, -450, m, "RoadCrossEvent");
            // The cross button starts inactive; the manager holds it as crossButton.
            cross.SetActive(false);

            GameObject result = Obj("ResultPanel", stage, active: false);
            m.Set("stalkerPerson", stalker).Set("girlPerson", girl).Set("crossButton", cross).Set("scrollRect", view.Add<ScrollRect>())
                .Set("resultPanel", result).Set("winImage", Picture(result, "WinImage", active: false).gameObject)
                .Set("loseImage", Picture(result, "LoseImage", active: false).gameObject);
        }
    }
}
