/*
 * Builds the SentenceSpring chat scene for SentenceSpringController. A scroll view holds four left
 * and four right bubbles. An answer panel slides up from below, with four answer buttons that pass
 * 0..3 to AnswerOptionEvent. A result panel holds win and lose images that scale in.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("SentenceSpring")]
        static void SentenceSpring()
        {
            GameObject stage = StageFrame();
            var c = Obj("SentenceSpringController").Add<SentenceSpringController>();

            // The chat view shrinks while the answer panel is in. The code sets a bubble's or a reply's
            // text before showing it (GetComponentInChildren finds active objects only), so the
            // bubbles start active with empty texts and the replies stay outside the panel it hides.
            GameObject view = Obj("ScrollView", stage, 0, 200);
            view.Add<ScrollRect>();
            var fit = view.Tween<uTools.TweenRect>();
            // As a Rect (x, y, width, height), the view shrinks from 1200 high at y 200 to 600
            // high at y 500, freeing the lower half for the answers.
            fit.from = new Rect(0, 200, 1000, 1200);
            fit.to = new Rect(0, 500, 1000, 600);
            GameObject Bubble(string name, float x, int i)
            {
                // Bubble i sits at y 450 - 250i, which gives 200, -50, -300 and -550 for i 1..4.
                // Left bubbles sit at x -250 and right bubbles at x 250.
                GameObject b = Panel(view, name + i, true, x, 450 - 250 * i);
                Label(b, "Text");
                return b;
            }
            c.Set("scrollView", view).Set("leftBubbleViews", Enumerable.Range(1, 4).Select(i => Bubble("LeftBubble", -250, i)))
                .Set("rightBubbleViews", Enumerable.Range(1, 4).Select(i => Bubble("RightBubble", 250, i)));

            GameObject answers = Panel(stage, "AnswerPanel", false, 0, -1400);
            var slide = answers.Tween<uTools.TweenPosition>();
            slide.from = new Vector3(0, -1400, 0);
            slide.to = new Vector3(0, -600, 0);
            // AnswerOptions sits at y -600, where the answer panel ends its slide, so the buttons
            // line up with it without being its children.
            GameObject options = Obj("AnswerOptions", stage, 0, -600);
            c.Set("answerPanel", answers).Set("answerViews", Enumerable.Range(0, 4).Select(i =>
            {
                // Answers are 160 apart: y 240, 80, -80 and -240 for i 0..3.
                GameObject b = Button(options, "Answer" + i, 0, 240 - 160 * i, c, "AnswerOptionEvent", i);
                Label(b, "Text");
                return b;
            }));

            GameObject result = Panel(stage, "ResultPanel", false);
            GameObject ScaledIn(string name)
            {
                GameObject g = Picture(result, name, active: false).gameObject;
                g.transform.localScale = Vector3.zero;
                g.Tween<uTools.TweenScale>().from = Vector3.zero;
                return g;
            }
            c.Set("resultPanel", result).Set("winImage", ScaledIn("WinImage")).Set("loseImage", ScaledIn("LoseImage"));
            Button(result, "ResultEndEvent", 0, -600, c, "ResultEndEvent");
        }
    }
}
