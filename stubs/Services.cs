// Stand-in for the services a phone gives the game: the sign-in service (Social.localUser) and
// the game's Android side reached through AndroidJavaClass, which here is the ad plug-in. Neither
// is rebuilt; they answer as a device would, so the scripts can run.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
    }

    public sealed class LocalUser
    {
        /// <summary>Set by a test to have the sign-in refused.</summary>
        public bool refuses;

        public bool authenticated { get; internal set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = !refuses;
            Debug.Log("Social: sign-in " + (authenticated ? "done" : "refused"));
            callback(authenticated);
        }
    }

    /// <summary>
    /// Only com.unity3d.player.UnityPlayer exists. Each ad type is loaded at start; showing one uses
    /// it up, and on the next frame OnAdsCompleted reaches the MyAdsManager object, after which the
    /// plug-in loads the next one of that type, as ad plug-ins do when an ad closes.
    /// </summary>
    public sealed class AndroidJavaClass : IDisposable
    {
        /// <summary>Set false by a test to have no ad loaded, as with no network fill.</summary>
        public static bool adsFill = true;

        internal static readonly HashSet<int> used = new HashSet<int>();

        public AndroidJavaClass(string className)
        {
            if (className != "com.unity3d.player.UnityPlayer")
                throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "showAds":
                    int type = (int)args[0];
                    used.Add(type);
                    Debug.Log("Ads: showing " + type + " " + args[1]);
                    Engine.NextFrame(() =>
                    {
                        used.Remove(type);
                        GameObject manager = GameObject.Find("MyAdsManager");
                        if (manager != null) manager.SendMessage("OnAdsCompleted", type.ToString());
                    });
                    break;
                case "onReturnButtonClicked":
                    Debug.Log("Android: back button");
                    break;
            }
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            int type = (int)args[0];
            if (methodName == "requestAds" && adsFill) used.Remove(type);
            return (T)(object)(adsFill && !used.Contains(type));
        }

        public void Dispose() { }
    }
}
