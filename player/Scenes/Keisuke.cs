/*
 * Builds a question stage of eleven guest buttons arranged in a grid. Each button calls
 * CharacterQAAction with its own number. A hidden pop-up holds the question text and two answer
 * buttons. A hidden result panel holds a win image and a lose image.
 */
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("Keisuke")]
        static void Keisuke()
        {
            GameObject stage = StageFrame();
            var m = Obj("KeisukeGameManager").Add<KeisukeGameManager>();

            // Guests aSan … kSan, each wired with its 1-based number.
            for (int i = 0; i < 11; i++)
            {
                // Adding i to 'a' gives the letter, so i = 0 is "aSan" and i = 10 is "kSan".
                string name = (char)('a' + i) + "San";
                // A grid five buttons wide: i = 7 sits at x = -400 + 200·2 = 0, y = 500 - 250·1 =
                // 250, and the eleventh button is alone on the third row at (-400, 0); the
                // argument i + 1 runs from 1 to 11.
                m.Set(name, Button(stage, name, -400 + 200 * (i % 5), 500 - 250 * (i / 5), m, "CharacterQAAction", i + 1));
            }
            GameObject popup = Obj("PopupPanel", stage, active: false);
            GameObject bg = Panel(popup, "PopupBG");
            // The pop-up background scales in from zero once its tween is enabled.
            bg.Tween<uTools.TweenScale>().from = Vector3.zero;
            m.Set("popupPanel", popup).Set("popupBG", bg).Set("qaText", Label(bg, "QAText", "", 0, 200));
            Button(bg, "PopupLeftButtonAction", -200, -200, m, "PopupLeftButtonAction");
            Button(bg, "PopupRightButtonAction", 200, -200, m, "PopupRightButtonAction");
            Button(stage, "StartButtonAction", 0, -600, m, "StartButtonAction");

            GameObject result = Obj("ResultPanel", stage, active: false);
            // Both result images start hidden inside the hidden panel.
            m.Set("resultPanel", result)
                .Set("winImage", Picture(result, "WinImage", "keisuke_win", active: false).gameObject)
                .Set("loseImage", Picture(result, "LoseImage", "keisuke_lose", active: false).gameObject);
        }
    }
}
