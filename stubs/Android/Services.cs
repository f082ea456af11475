// Stand-in for Xamarin.Essentials, Google Play services, Firebase (instance id and messaging) and the
// Yandex SDKs (Metrica writes each event to standard error; Ads loads a slot with no ad content).
using System;
using System.IO;
using Android.Content;
using Android.Host;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(Phone.Current.DataDir, "cache")).FullName;
    }
}

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        /// <summary>
        /// Always reports success here, whatever the device; the real call checks whether Play
        /// services are installed and up to date, and can return other result codes.
        /// </summary>
        public int IsGooglePlayServicesAvailable(Context context) => ConnectionResult.Success;
    }
}

namespace Firebase.Iid
{
    public class FirebaseInstanceId : Java.Lang.Object
    {
        public static FirebaseInstanceId Instance { get; } = new FirebaseInstanceId();
        public string Token => Phone.Current.PushToken;
    }

    public class FirebaseInstanceIdService : Android.App.Service
    {
        public virtual void OnTokenRefresh() { }
    }
}

namespace Firebase.Messaging
{
    public class RemoteMessage : Java.Lang.Object
    {
        internal RemoteMessage(System.Collections.Generic.IDictionary<string, string> data) { Data = data; }
        internal System.Collections.Generic.IDictionary<string, string> Data { get; }
    }

    public class FirebaseMessagingService : Android.App.Service
    {
        public virtual void OnMessageReceived(RemoteMessage message) { }
    }
}

namespace Com.Yandex.Metrica
{
    public class YandexMetricaConfig : Java.Lang.Object
    {
        public sealed class Builder
        {
            readonly string apiKey;
            internal Builder(string apiKey) { this.apiKey = apiKey; }
            public YandexMetricaConfig Build() => new YandexMetricaConfig(apiKey);
        }

        YandexMetricaConfig(string apiKey) { ApiKey = apiKey; }
        internal string ApiKey { get; }
        public static Builder NewConfigBuilder(string apiKey) => new Builder(apiKey);
    }

    public static class YandexMetrica
    {
        static void Write(string line) => Console.Error.WriteLine("metrica: " + line);

        public static void Activate(Context context, YandexMetricaConfig config) => Write("activated with key " + config.ApiKey);
        public static void EnableActivityAutoTracking(Android.App.Application application) => Write("activity auto-tracking on");
        public static void ReportEvent(string eventName) => Write("event " + eventName);
        public static void ReportError(string message, string error) => Write("error " + message + ": " + error);
    }
}

namespace Com.Yandex.Mobile.Ads.Common
{
    public interface IInitializationListener
    {
        void OnInitializationCompleted();
    }

    public interface IImpressionData
    {
        string RawData { get; }
    }

    public class AdRequestError : Java.Lang.Object
    {
        internal AdRequestError(string description) { Description = description; }
        internal string Description { get; }
    }

    public class AdRequest : Java.Lang.Object
    {
        public sealed class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public static class MobileAds
    {
        /// <summary>
        /// Only queues the completion callback on the main thread; no SDK setup happens before it.
        /// </summary>
        public static void Initialize(Context context, IInitializationListener listener) =>
            Phone.Current.Main.Enqueue(listener.OnInitializationCompleted);
    }
}

namespace Com.Yandex.Mobile.Ads.Banner
{
    using Com.Yandex.Mobile.Ads.Common;

    public interface IBannerAdEventListener
    {
        void OnAdClicked();
        void OnAdFailedToLoad(AdRequestError p0);
        void OnAdLoaded();
        void OnImpression(IImpressionData p0);
        void OnLeftApplication();
        void OnReturnedToApplication();
    }

    public class AdSize : Java.Lang.Object
    {
        AdSize(int width, int height) { Width = width; Height = height; }
        internal int Width { get; }
        internal int Height { get; }
        public static AdSize BANNER320x50 { get; } = new AdSize(320, 50);
        public static AdSize StickySize(int width) => new AdSize(width, 50);
        public override string ToString() => Width + "x" + Height;
    }

    public class BannerAdView : global::Android.Widget.RelativeLayout
    {
        IBannerAdEventListener listener;
        internal string AdUnitId;
        internal AdSize Size;
        internal bool Loaded;

        public BannerAdView(Context context) : base(context) { }

        public void SetAdUnitId(string adUnitId) => AdUnitId = adUnitId;
        public void SetAdSize(AdSize adSize) => Size = adSize;
        public void SetBannerAdEventListener(IBannerAdEventListener listener) => this.listener = listener;

        // There is no ad network here: the slot loads with no ad content in it.
        public void LoadAd(AdRequest request) => Phone.Current.Main.Enqueue(() =>
        {
            if (AdUnitId == null || Size == null) { listener?.OnAdFailedToLoad(new AdRequestError("ad unit id and size must be set")); return; }
            Loaded = true;
            listener?.OnAdLoaded();
        });
    }
}
