/*
 * Builds the NasuD scene around a NasuDGameManager. A top view has a button, and a game view holds
 * four item pictures that pass their index when tapped, a four-slot menu, a rider that slides
 * across, a start button and a result panel. A separate popup panel, driven by its own PopupPanel
 * component, shows a title, a description and a picture. The manager reaches these objects through
 * the names given to Set.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("NasuD")]
        static void NasuD()
        {
            GameObject stage = StageFrame();
            var m = Obj("NasuDGameManager").Add<NasuDGameManager>();

            // The game view scales in while the top view scales away.
            GameObject game = Obj("GameView", stage);
            // Both the scale and the tween's start are set to zero, so the view stays invisible
            // before its tween first plays instead of drawing at full size.
            game.transform.localScale = Vector3.zero;
            game.Tween<uTools.TweenScale>().from = Vector3.zero;
            GameObject top = Panel(stage, "TopView");
            top.Tween<uTools.TweenScale>().to = Vector3.zero;
            Button(top, "TopCriminalButtonEvent", 0, -300, m, "TopCriminalButtonEvent");
            m.Set("topView", top).Set("gameView", game);

            // The four items, GetItemEvent(0..3); the scene objects carry the textures the menu takes.
            string[] names = { "senzai", "tawashi", "hyouhaku", "witfruit" };
            GameObject[] found = names.Select((n, i) =>
            {
                // Items are 200 apart, starting at x -300: index 0 at -300, 1 at -100, 2 at 100, 3
                // at 300.
                GameObject g = Picture(game, n, n, -300 + 200 * i, 300).gameObject;
                Wire(g.Add<Button>().onClick, m, "GetItemEvent", i);
                return g;
            }).ToArray();
            m.Set("senzai", found[0]).Set("tawashi", found[1]).Set("hyouhaku", found[2]).Set("witfruit", found[3]);

            GameObject menu = Obj("Menu", game, 0, -700);
            m.Set("items", Enumerable.Range(1, 4).Select(i =>
            {
                // Slot i (1..4) sits at -500 + 200i, giving -300, -100, 100 and 300, so each slot
                // lines up under the item above it. Each slot starts fully transparent with no
                // texture.
                RawImage slot = Picture(menu, "Slot" + i, null, -500 + 200 * i);
                slot.color = new Color(1, 1, 1, 0);
                return slot.gameObject;
            }));
            RawImage rider = Picture(game, "Rider", null, -400, 0, false);
            var ride = rider.gameObject.Tween<uTools.TweenPosition>(1f);
            ride.from = new Vector3(-400, 0, 0);
            ride.to = new Vector3(400, 0, 0);

            GameObject item = Picture(game, "StartItem", null, 0, -300).gameObject;
            item.Tween<uTools.TweenShake>(0.5f);
            GameObject result = Obj("ResultPanel", game, active: false);
            m.Set("riderImage", rider.gameObject).Set("startObject", Button(game, "StartButtonEvent", 0, -450, m, "StartButtonEvent", item))
                .Set("resultPanel", result).Set("winImage", Picture(result, "WinImage", active: false).gameObject)
                .Set("loseImage", Picture(result, "LoseImage", active: false).gameObject);

            // The item popup: hidden at scale 0 until ShowPoup scales it in.
            GameObject popup = Obj("PopupPanel", stage);
            RawImage bg = Picture(popup, "PopupBackground");
            bg.transform.localScale = Vector3.zero;
            bg.gameObject.Tween<uTools.TweenScale>().from = Vector3.zero;
            // The OK button is built with no target or method (both null), so it does nothing on
            // its own; PopupPanel receives it as okButton.
            popup.Add<PopupPanel>().Set("bgImage", bg).Set("okButton", Button(bg.gameObject, "OKButton", 0, -400, null, null).GetComponent<Button>())
                .Set("titleText", Label(bg.gameObject, "PopupTitle", "", 0, 300)).Set("descriptionText", Label(bg.gameObject, "PopupDescription", "", 0, -200))
                .Set("itemImage", Picture(bg.gameObject, "PopupItemImage", null, 0, 50));
        }
    }
}
