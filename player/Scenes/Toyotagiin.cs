/*
 * Builds the Toyotagiin scene, with ToyotagiinGameManager on the stage object. A scrollable car
 * holds drawer, pill, water, towel, key and music buttons, three drop holders and hidden pickups.
 * Around it are four draggable slots, a music panel, message labels, item popups, a finish
 * animation with one win and three lose states, a tutorial and an opening. Most buttons call a
 * manager method; the tutorial close and the opening taps target their own components. Most of
 * these objects start hidden and are handed to the manager through Set.
 */
using UnityEngine;
using UnityEngine.UI;
using static Player.Build;

namespace Player
{
    public static partial class Scenes
    {
        [Scene("Toyotagiin")]
        static void Toyotagiin()
        {
            GameObject stage = StageFrame();
            // On the stage object: the holders find it with GetComponentInParent.
            var m = stage.Add<ToyotagiinGameManager>();

            GameObject car = Obj("Car", stage);
            m.Set("scrollRect", car.Add<ScrollRect>());
            // ArrowButtonAction receives 0f from the left arrow and 1f from the right.
            Button(stage, "ArrowLeft", -480, 0, m, "ArrowButtonAction", 0f);
            Button(stage, "ArrowRight", 480, 0, m, "ArrowButtonAction", 1f);
            GameObject drawer = Button(car, "DrawerOpenAction", -300, 200, m, "DrawerOpenAction");
            Label(drawer, "DrawerText", "Open");
            // The pill starts inactive, and its alpha tween starts at 0.
            GameObject pill = Button(car, "PillGetAction", -300, 250, m, "PillGetAction");
            pill.SetActive(false);
            pill.Tween<uTools.TweenAlpha>().from = 0;
            // The texture list holds the closed drawer at index 0 and the open drawer at index 1.
            m.Set("bgOpenCloseObject", Picture(car, "Drawer", "drawer_close", -300, 200)).Set("_carTexturelist", new[] { Tex("drawer_close"), Tex("drawer_open") })
                .Set("drawerObject", drawer).Set("sleepingPill", pill)
                .Set("waterObject", Button(car, "WaterAction", -100, 300, m, "WaterAction"))
                .Set("_taoru", Button(car, "TaoruGetAction", 100, 300, m, "TaoruGetAction"))
                .Set("_keyObject", Button(car, "KeyOpenAction", 300, 300, m, "KeyOpenAction"))
                .Set("musicObject", Button(car, "MusicOnAction", 0, 450, m, "MusicOnAction"));
            Button(car, "rockGetAction", -350, -250, m, "rockGetAction");
            // The dirt gets a 150 by 100 collider, so the slots, which also carry colliders, can
            // touch it.
            Picture(car, "yogore", "yogore", 350, -250).gameObject.Box(150, 100);
            // Each pickup is a hidden button at y -250 that calls the handler of its own name. The
            // rock pickup sits at x -350, over the rockGetAction button.
            GameObject Pickup(string handler, float x)
            {
                GameObject g = Button(car, handler, x, -250, m, handler);
                g.SetActive(false);
                return g;
            }
            m.Set("_rock", Pickup("rockGetAndFinish", -350)).Set("_jpop", Pickup("JpopGetAndFinish", 0))
                .Set("_sleepMusic", Pickup("SleepMusicGetAndFinish", 350))
                .Set("_kusuriMazetaHukidasi", Picture(car, "KusuriMazetaHukidasi", "kusuri_mazeta", 0, 120, false).gameObject);

            // Holders: a drop target with a mixed-in picture that pops up; holder 2 is tapped through JpopGetAction.
            GameObject Holder(int i, string item, string method, params object[] args)
            {
                // Holder i sits at x -300 + 300(i - 1), giving -300, 0 and 300 for holders 1..3.
                GameObject h = Obj("Holder" + i, car, -300 + 300 * (i - 1), 0);
                h.Add<DroppableScript>();
                RawImage r = h.Add<RawImage>();
                Wire(h.Add<Button>().onClick, m, method, args);
                // A holder with no item gets a fully transparent image, so holder 1 draws nothing.
                if (item != null) r.texture = Tex(item);
                else r.color = new Color(1, 1, 1, 0);
                // Mixed starts at scale 0 with a zero tween start, so it stays invisible until its
                // scale tween plays.
                GameObject mixed = Obj("Mixed", h);
                mixed.Add<RawImage>();
                mixed.transform.localScale = Vector3.zero;
                mixed.Tween<uTools.TweenScale>().from = Vector3.zero;
                return h;
            }
            // Holders 1 and 3 pass their own number to HolderAction; holder 2 calls JpopGetAction
            // with no argument.
            m.Set("holder1", Holder(1, null, "HolderAction", 1)).Set("holder2", Holder(2, "chibettotaoru", "JpopGetAction"))
                .Set("holder3", Holder(3, "chibetto", "HolderAction", 3));

            // Slots: dragged by the pointer, so the towel can rub the dirt.
            GameObject slots = Obj("Slots", stage, 0, -600);
            for (int i = 1; i <= 4; i++)
            {
                // Slot i sits at x -500 + 250i: -250, 0, 250 and 500 for i 1..4. Each slot is
                // transparent, has a button with no handler, and goes to the manager as
                // container1..container4.
                GameObject s = Obj("Slot" + i, slots, -500 + 250 * i);
                s.Add<RawImage>().color = new Color(1, 1, 1, 0);
                s.Add<Button>();
                s.Add<DraggableScript>();
                s.Add<ToyotagiinDragControlManager>();
                s.Box();
                m.Set("container" + i, s);
            }
            Button(stage, "StartButtonAction", 0, -400, m, "StartButtonAction");

            GameObject music = Panel(stage, "MusicPanel");
            music.transform.localScale = Vector3.zero;
            music.Tween<uTools.TweenScale>().from = Vector3.zero;
            // Locked as MusicOnAction leaves them: only the owned J-POP plays.
            GameObject Track(string name, int index, bool owned)
            {
                // Tracks sit at y 200 - 200·index, giving 0, -200 and -400 for indexes 1..3, and
                // each passes its index to MusicSelectButtonAction.
                GameObject t = Button(music, name, 0, 200 - 200 * index, m, "MusicSelectButtonAction", index);
                t.GetComponent<Button>().enabled = owned;
                // The Lock child is visible exactly when the track is not owned, so it matches the
                // disabled button.
                Obj("Lock", t, active: !owned);
                return t;
            }
            m.Set("musicPanel", music).Set("_rockSoundPanel", Track("RockSoundPanel", 1, false))
                .Set("_jpopSoundpanel", Track("JpopSoundPanel", 2, true)).Set("_sleepMusicSoundPanel", Track("SleepMusicSoundPanel", 3, false));

            GameObject messages = Obj("Messages", stage, 0, 600);
            m.Set("_MessageParentTransform", messages)
                .Set("_openDoorMessage", Label(messages, "OpenDoorMessage", "後ろのドアが開いた", active: false).gameObject)
                .Set("_closeDoorMessage", Label(messages, "CloseDoorMessage", "後ろのドアが閉まった", active: false).gameObject);
            GameObject Popup(string name, string text)
            {
                GameObject p = Panel(stage, name, false);
                Label(p, name + "Text", text);
                Button(p, "CommonPopupClose", 0, -200, m, "CommonPopupClose");
                return p;
            }
            m.Set("_yokunemruPopup", Popup("YokunemuruPopup", "よく眠れる薬を手に入れた"))
                .Set("_jpopPopup", Popup("JpopPopup", "J-POPを手に入れた")).Set("_rockPopup", Popup("RockPopup", "ロックを手に入れた"))
                .Set("_komoriutaPopup", Popup("KomoriutaPopup", "子守唄を手に入れた")).Set("_otyaPopup", Popup("OtyaPopup", "お茶を手に入れた"))
                .Set("_nuigurumiPopup", Popup("NuigurumiPopup", "ぬいぐるみだ"))
                .Set("_taoruPopup", Popup("TaoruPopup", "タオルを手に入れた"))
                .Set("_tibesunataorugetPopup", Popup("TibesunaTaoruGetPopup", "ぬいぐるみかと思ったらタオルだった"))
                .Set("_taoruTexture", Tex("taoru"));

            GameObject blocker = Obj("FinishCollision", stage, active: false);
            blocker.Add<Image>();
            GameObject finish = Obj("FinishAnimation", stage, active: false);
            finish.Add<ToyotagiinSceneFinishAnimation>().Set("_finishCollsion", blocker);
            finish.Add<ToyotagiinSoundManager>();
            // carInAnimation plays OpenDoorSound at 0.5 s and calls Result at 2 s. The win state
            // plays VictorySound at 1 s and calls FinishWin at 2 s.
            Animator a = finish.Add<Animator>().AddState("carInAnimation", 2f, (0.5f, "OpenDoorSound"), (2f, "Result"))
                .AddState("toyotagiinWinAnimation", 2f, (1f, "VictorySound"), (2f, "FinishWin"));
            // All three lose states share the same events: GameOverSound at 1 s and FinishLose at
            // 2 s.
            foreach (string lose in new[] { "OtyaOnlyLoseAnimation", "UtaOnlyLoseAnimation", "NoneLoseAnimation" })
                a.AddState(lose, 2f, (1f, "GameOverSound"), (2f, "FinishLose"));
            m.Set("_finishManager", finish);

            GameObject tutorial = Panel(stage, "Tutorial", false);
            Label(tutorial, "TutorialText", "議員を眠らせる準備をしよう");
            // The close button calls PanelClose on the ToyotagiinTutorial added to this panel, not
            // on the manager.
            Button(tutorial, "PanelClose", 0, -300, tutorial.Add<ToyotagiinTutorial>(), "PanelClose");
            m.Set("_tutorial", tutorial);

            GameObject opening = Obj("Opening", stage);
            GameObject black = Panel(opening, "BlackPanel");
            Text text = Label(opening, "OpeningText", "議員「この役立たずが！」\n秘書「…もう限界だ。今日こそ眠らせてやる」");
            GameObject telop = Panel(opening, "RedTelop", false);
            Label(telop, "RedTelopText", "議員を眠らせろ！");
            var start = opening.Add<ToyotagiinStartAnimation>();
            // The opening text object is passed as _text, and the TextLikeTypeEffect added to it
            // is passed as _openingText.
            start.Set("_redTelop", telop).Set("_blackPanel", black).Set("_text", text.gameObject)
                .Set("_openingText", text.gameObject.Add<TextLikeTypeEffect>());
            // Tapping the black panel calls OpeningFinishTap, and tapping the red telop calls
            // OpeningFinishAll, both on the start animation.
            Wire(black.Add<Button>().onClick, start, "OpeningFinishTap");
            Wire(telop.Add<Button>().onClick, start, "OpeningFinishAll");
            m.Set("_startAnimation", opening);
        }
    }
}
