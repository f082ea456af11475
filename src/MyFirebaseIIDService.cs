/*
 * Reacts to a refreshed Firebase instance token by logging it and sending it to the app's API. The
 * request path joins the API domain, "/update_android_token/", the token saved under
 * "registred_token" in the default shared preferences, and the new token.
 */
using Android.App;
using Android.Content;
using Android.Preferences;
using Android.Util;
using Firebase.Iid;


using System;
using System.Text;

namespace CysaVel
{
    [Service]
    [IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]
    public class MyFirebaseIIDService : FirebaseInstanceIdService
    {
        public ISharedPreferences _settings;
        const string TAG = "MyFirebaseIIDService";
        public override void OnTokenRefresh()
        {
            var refreshedToken = FirebaseInstanceId.Instance.Token;
            Log.Debug(TAG, "Refreshed token: " + refreshedToken);
            SendRegistrationToServer(refreshedToken);
        }
        string user_token="";
        Functions.api_class api = new Functions.api_class();
        // Because this is async void, OnTokenRefresh returns before the request completes and
        // cannot observe its result.
        async void SendRegistrationToServer(string token)
        {
            _settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            user_token = _settings.GetString("registred_token", "");
            await api.GetAsync_NoSplash(api.GetApiDomain() + "/update_android_token/" + user_token + "/" + token);
        }
    }
}
