// Stand-in for the AdStir rewarded video plugin. A load succeeds and calls OnLoad; Show prints that a
// video plays, then calls OnComplete and OnClose. With the environment variable ADSTIR_NO_FILL=1 a
// load stays pending (no video is ready).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdStirPluginForUnity
{
    public static class AdstirVideoReward
    {
        public static Action<int> OnLoad, OnFailToLoad, OnComplete, OnCancel, OnClose;
        static readonly HashSet<int> ready = new HashSet<int>();

        public static void Init(string media, int[] spots) => ready.Clear();

        public static void Load(int spot)
        {
            if (Environment.GetEnvironmentVariable("ADSTIR_NO_FILL") == "1") return;
            ready.Add(spot);
            OnLoad?.Invoke(spot);
        }

        public static bool CanShow(int spot) => ready.Contains(spot);

        public static void Show(int spot)
        {
            if (!ready.Remove(spot)) return;
            Debug.Log("[ad] AdStir video plays to the end");
            OnComplete?.Invoke(spot);
            OnClose?.Invoke(spot);
        }

        public static void AndroidPause() { }
        public static void AndroidResume() { }
    }
}
