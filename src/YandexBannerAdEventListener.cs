/*
 * Reacts to Yandex banner events for one banner view. A loaded ad triggers a redraw and a new
 * layout pass so the banner takes its real size. Each impression initializes the ad SDK again and
 * loads a fresh ad into the same banner.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Com.Yandex.Mobile.Ads.Banner;
using Com.Yandex.Mobile.Ads.Common;
using System;

namespace CysaVel
{
    public class YandexBannerAdEventListener : Java.Lang.Object, IBannerAdEventListener
    {
        BannerAdView _ad_block;
        Context _context;

        public YandexBannerAdEventListener(BannerAdView banner, Context context)
        {
            _ad_block = banner;
            _context = context;
        }
        public void OnAdClicked()
        {
        }

        public void OnAdFailedToLoad(AdRequestError p0)
        {
        }

        /// <summary>
        /// Invalidate redraws the banner, and RequestLayout measures it again, since the ad's size
        /// is known only after loading.
        /// </summary>
        public void OnAdLoaded()
        {
            _ad_block.Invalidate();
            _ad_block.RequestLayout();
        }

        /// <summary>
        /// Runs on every impression, so each shown ad asks for the next one; the raw impression
        /// data is written to the console.
        /// </summary>
        public void OnImpression(IImpressionData p0)
        {
            MobileAds.Initialize(_context, new YandexInitializeListner());
            AdRequest request = new AdRequest.Builder().Build();
            _ad_block.LoadAd(request);
            Console.WriteLine("Ad PAYED:" + p0.RawData);
        }

        public void OnLeftApplication()
        {
        }

        public void OnReturnedToApplication()
        {
        }
    }
}
