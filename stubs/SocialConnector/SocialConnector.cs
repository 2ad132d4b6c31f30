// Stand-in for the SocialConnector plugin: prints what the share sheet would share.
using UnityEngine;

namespace SocialConnector
{
    public static class SocialConnector
    {
        public static void Share(string text, string url, string textureUrl) =>
            Debug.Log($"[share] text: {text} | url: {url} | image: {textureUrl}");
    }
}
