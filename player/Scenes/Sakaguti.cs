/*
 * Builds the Sakaguti fighting scene for SakagutiSceneManager. Player and enemy panels carry
 * grappling controls, animators and a red hit flash. Special gauges start at zero width beside the
 * HP panels and the time text. There are attack, guard and finisher buttons, win and lose panels,
 * a two-page tutorial and an opening. The animators on the win, lose and opening objects call
 * methods on their own components at fixed times in their states.
 */
using UnityEngine;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("Sakaguti")]
        static void Sakaguti()
        {
            GameObject stage = StageFrame();
            var m = Obj("SakagutiSceneManager").Add<SakagutiSceneManager>();

            // Fighters: their Animators stay off until the tutorial closes; the colour tween flashes a hit.
            GameObject player = Panel(stage, "Player", true, -250, 0);
            player.Add<PlayerGrapllingControl>();
            // The player's attack state lasts 0.7 s, shorter than the enemy's 1 s attack, while
            // both guard states last 1 s.
            player.Add<Animator>().AddState("man_attack", 0.7f).AddState("man_guard", 1f).enabled = false;
            player.Tween<uTools.TweenColor>(0.2f).to = new Color(1, 0.3f, 0.3f, 1);
            GameObject enemy = Panel(stage, "Enemy", true, 250, 0);
            enemy.Add<EnemyGrapllingControl>();
            enemy.Add<Animator>().AddState("attack", 1f).AddState("guard", 1f).enabled = false;
            enemy.Tween<uTools.TweenColor>(0.2f).to = new Color(1, 0.3f, 0.3f, 1);
            GameObject special = Panel(stage, "PlayerSpecial", true, -250, 500);
            special.Tween<uTools.TweenColor>(0.5f).to = new Color(1, 1, 0.3f, 1);
            // An x scale of 0 keeps full height but gives the gauge zero width; the enemy gauge
            // below starts the same way.
            special.transform.localScale = new Vector3(0, 1, 1);
            GameObject enemySpecial = Panel(stage, "EnemySpecial", true, 250, 500);
            enemySpecial.transform.localScale = new Vector3(0, 1, 1);
            m.Set("_playerActionControl", player).Set("_enemyActionControl", enemy)
                .Set("_playerHp", Panel(stage, "PlayerHp", true, -250, 600)).Set("_playerSpecial", special)
                .Set("_enemyHp", Panel(stage, "EnemyHp", true, 250, 600)).Set("_enemySpecial", enemySpecial)
                .Set("_timeLimitText", Label(stage, "TimeLimitText", "60", 0, 700));

            Button(stage, "AttackButton", -300, -600, m, "AttackButton");
            Button(stage, "GuardButton", 0, -600, m, "GuardButton");
            // The finisher is always there; its ready sign shows when it can win and takes the mashing.
            GameObject finisher = Button(stage, "FinishAttackButton", 300, -600, m, "FinishAttackButton");
            // SkillOK is a child of the finisher, so it moves with it. Tapping it calls
            // ComboTapCheck rather than FinishAttackButton.
            GameObject ready = Button(finisher, "SkillOK", m, "ComboTapCheck");
            ready.SetActive(false);
            m.Set("_skillOKButton", ready);

            GameObject win = Obj("WinPanel", stage, active: false);
            Label(win, "WinText", "K.O.");
            win.Add<SakagutiGameFinishAnimationControl>();
            // In SakagutiWin, KnockDownSound fires at 0.5 s and ClearAnimationFinish at the 2 s
            // end. The state is marked as default.
            win.Add<Animator>().AddState("SakagutiWin", 2f, (0.5f, "KnockDownSound"), (2f, "ClearAnimationFinish")).AsDefault();
            Button(win, "StageResultTap", 0, -300, m, "StageResultTap");
            GameObject lose = Obj("LosePanel", stage, active: false);
            Label(lose, "LoseText", "YOU LOSE");
            lose.Add<SakagutiGameFinishAnimationControl>();
            // The lose state has a single event, GameOverAnimationFinish, at its 2 s end.
            lose.Add<Animator>().AddState("SakagutiLose", 2f, (2f, "GameOverAnimationFinish")).AsDefault();
            m.Set("_winPanel", win).Set("_losePanel", lose);

            GameObject tutorial = Panel(stage, "Tutorial", false);
            GameObject page1 = Obj("Tutorial1", tutorial);
            Label(page1, "Tutorial1Text", "攻撃とガードで戦え！");
            Button(page1, "tutorialPanel", 0, -300, m, "tutorialPanel");
            // Page two starts inactive, so only page one shows when the tutorial panel opens.
            GameObject page2 = Obj("Tutorial2", tutorial, active: false);
            Label(page2, "Tutorial2Text", "ゲージが溜まったら必殺技！");
            Button(page2, "tutorialPanel2", 0, -300, m, "tutorialPanel2");
            m.Set("_tutorial", tutorial).Set("_tutorial1", page1).Set("_tutorial2", page2);

            GameObject opening = Obj("Opening", stage);
            Label(opening, "OpeningText", "恐喝女があらわれた！");
            opening.Add<SakagutiOpeningAnimation>();
            // The opening object is active and its state is the default, so it plays at load and
            // calls Finish on SakagutiOpeningAnimation after 2 s.
            opening.Add<Animator>().AddState("SakagutiOpening", 2f, (2f, "Finish")).AsDefault();
        }
    }
}
