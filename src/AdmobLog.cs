using UnityEngine;

/// <summary>
/// Log output shared by the ad wrappers.
/// </summary>
public static class AdmobLog {
    public static void Log(string message) {
        Debug.Log("[Admob] " + message);
    }
}
