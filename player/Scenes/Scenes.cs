using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static Player.Build;

namespace Player
{
    /// <summary>
    /// Scene builders: each [Scene] method does Unity's part of loading that scene. SoundManager and
    /// SceneTransitionManager belong to "Title" and are kept across loads; Common adds them only
    /// when none is kept yet, so any scene can be the first one loaded.
    /// </summary>
    public static partial class Scenes
    {
        public static void Register()
        {
            foreach (MethodInfo m in typeof(Scenes).GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                foreach (SceneAttribute a in m.GetCustomAttributes<SceneAttribute>())
                    Engine.Scenes[a.Name] = (Action)Delegate.CreateDelegate(typeof(Action), m);
        }

        /// <summary>SoundManager with its three sources and clips named after its enums; the fade.</summary>
        static void Common()
        {
            if (UnityEngine.Object.FindObjectOfType<SoundManager>() == null)
            {
                GameObject g = Obj("SoundManager");
                g.Add<SoundManager>()
                    .Set("_audioPlayerBGM", Obj("BGM", g).Add<AudioSource>())
                    .Set("_audioPlayerSE", Obj("SE", g).Add<AudioSource>())
                    .Set("_audioPlayerSE2", Obj("SE2", g).Add<AudioSource>())
                    .Set("_bgmList", Enum.GetNames(typeof(SoundManager.SOUND_ID)).Select(n => new AudioClip { name = n }))
                    .Set("_seList", Enum.GetNames(typeof(SoundManager.SE_ID)).Select(n => new AudioClip { name = n }));
            }
            if (UnityEngine.Object.FindObjectOfType<SceneTransitionManager>() == null)
            {
                GameObject g = Obj("SceneTransitionManager");
                GameObject fade = Panel(g, "FadePanel", false);
                fade.Tween<uTools.TweenAlpha>(0.2f);
                g.Add<SceneTransitionManager>().Set("_fadePanel", fade);
            }
        }

        /// <summary>The ad wrappers a scene's code reaches.</summary>
        static GameObject Ads()
        {
            GameObject g = Obj("Ads");
            g.Add<AdmobBanner>();
            g.Add<AdmobRectBanner>();
            g.Add<AdmobInterstitial>();
            return g;
        }

        [Scene("Title")]
        static void Title()
        {
            Common();
            GameObject canvas = Canvas();
            var manager = Obj("TitleSceneManager").Add<TitleSceneManager>();
            manager.Set("_backGround", Picture(canvas, "Background", "title_background"));
            Button(canvas, "StartButton", 0, -500, manager, "MoveStageSelect");
        }
    }
}
