/*
 * Builds the Obokata scene for ObokataGameManager. The stage has a shaking funnel, an introduction
 * panel with a start button, buttons to open the tube panel and to mix, and six tube buttons that
 * pass their index to ItemSelectEvent. A ConfirmationPopupPanel with yes and no buttons, and a
 * tappable ResultPanel with win and lose images, are each run by their own component rather than
 * by the manager.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("Obokata")]
        static void Obokata()
        {
            GameObject stage = StageFrame();
            var m = Obj("ObokataGameManager").Add<ObokataGameManager>();

            GameObject funnel = Picture(stage, "Funnel", null, 0, 300).gameObject;
            funnel.Tween<uTools.TweenShake>(1f);
            Button(stage, "ItemSelectPanelOpenButtonEvent", -200, -500, m, "ItemSelectPanelOpenButtonEvent");
            Button(stage, "MixupButtonEvent", 200, -500, m, "MixupButtonEvent");

            // Six tubes, ItemSelectEvent(0..5), on a panel that scales in and out.
            GameObject select = Panel(stage, "ItemSelectPanel", false);
            // A zero scale plus a zero tween start keeps the panel invisible until its scale tween
            // plays.
            select.transform.localScale = Vector3.zero;
            select.Tween<uTools.TweenScale>().from = Vector3.zero;
            // Tubes are 150 apart, starting at x -375: index 0 at -375 and index 5 at 375, so the
            // row is centred on the stage.
            m.Set("items", Enumerable.Range(0, 6).Select(i => Button(select, "Tube" + i, -375 + 150 * i, 0, m, "ItemSelectEvent", i)));
            Button(select, "ItemSelectBackButtonEvent", 0, -400, m, "ItemSelectBackButtonEvent");
            GameObject intro = Panel(stage, "IntroductionPanel");
            Button(intro, "IntroductionStartButtonEvent", 0, -400, m, "IntroductionStartButtonEvent");
            m.Set("funnelObject", funnel).Set("itemSelectPanel", select).Set("introductionPanel", intro);

            // Yes/No popup (hidden at scale 0) and the tap-to-close result panel; the code wires both.
            GameObject confirm = Obj("ConfirmationPopupPanel", stage);
            GameObject holder = Panel(confirm, "ConfirmationHolder");
            holder.transform.localScale = Vector3.zero;
            holder.Tween<uTools.TweenScale>().from = Vector3.zero;
            confirm.Add<ConfirmationPopupPanel>().Set("holderGameObject", holder)
                .Set("yesButton", Button(holder, "YesButton", -200, -200, null, null).GetComponent<Button>())
                .Set("noButton", Button(holder, "NoButton", 200, -200, null, null).GetComponent<Button>());
            // The result panel is itself a button built with no target or method; the ResultPanel
            // component added to it holds the win and lose images.
            GameObject result = Button(stage, "ResultPanel", null, null);
            result.Add<ResultPanel>().Set("winImage", Picture(result, "WinImage", active: false).gameObject)
                .Set("loseImage", Picture(result, "LoseImage", active: false).gameObject);
        }
    }
}
