// Stand-in for the packages the scripts use beside the engine: Unity Ads, Analytics and In-App
// Purchasing, Cinemachine, and an Android notifications package. No ad, analytics or store service
// is reached: calls print a line, and the store's answers come only from a test's own call.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public static class Advertisement
    {
        public static void Initialize(string gameId) { }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName) { Debug.Log("Analytics: " + customEventName); }
        public static void FlushEvents() { }
    }
}

namespace UnityEngine.Purchasing
{
    public class Product { }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid,
        UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : UnityEngine.Behaviour { }
}

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Star }

    public sealed class Notification
    {
        public TimeSpan delay;
        public string title, message;
    }

    public static class NotificationManager
    {
        /// <summary>The notifications scheduled and not cancelled.</summary>
        public static readonly List<Notification> scheduled = new List<Notification>();

        public static void CancelAll() { scheduled.Clear(); }

        public static void SendWithAppIcon(TimeSpan delay, string title, string message, UnityEngine.Color smallIconColor, NotificationIcon smallIcon)
        {
            scheduled.Add(new Notification { delay = delay, title = title, message = message });
            UnityEngine.Debug.Log("Notification in " + delay + ": " + title + " / " + message);
        }
    }
}
