/*
 * Registers a service for Firebase Cloud Messaging events through the intent filter below. An
 * incoming message only goes to the base implementation. The public static strings are
 * process-wide and start empty.
 */
using Android.App;

using Android.Content;
using Android.Media;
using Android.OS;
using Firebase.Messaging;
using Java.Util;
using System.Collections.Generic;

namespace CysaVel
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    public class MyFirebaseMessagingService : FirebaseMessagingService
    {
        public static string EmployeeID = "";
        public static string StartDate = "";
        public static string NotificationType = "";
        public static string TotalHours = "";
        public static string EmployeeName = "";
        public static string EmployeeNumber = "";
        // Only the base handler runs, so receiving a message here has no app-specific effect.
        public override void OnMessageReceived(RemoteMessage message)
        {
            base.OnMessageReceived(message);
        }

        void SendNotification(string messageBody, string messageTitle, IDictionary<string, string> data)
        {
        }

    }
}
