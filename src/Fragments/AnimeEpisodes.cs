using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using CysaVel.Functions;
using Com.Google.Android.Exoplayer2;
using Com.Google.Android.Exoplayer2.UI;
using Com.Google.Android.Exoplayer2.Util;
using Com.Yandex.Mobile.Ads.Banner;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Mobile.Ads.Instream;
using Com.Yandex.Metrica;
using Google.Android.Material.Button;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;

namespace CysaVel.Fragments
{
    public class AnimeEpisodes : Android.App.Fragment
    {
        public string token = "";
        private Android.Views.View view;
        api_class api = new api_class();

        public Android.Content.Context _context;
        public TextView SplashLoadingText;
        public TextView currTimeText;

        public GridView _gridView;

        /// <summary>
        /// Static members are shared by every instance and persist for the process lifetime, which
        /// is what lets playback state survive fragment recreation.
        /// </summary>
        public static AnimeEpisodesAdapter _EpisodesAdapter;
        private static List<AnimeEpisodesCollection> EpisodesArray = new List<AnimeEpisodesCollection>();

        public static RelativeLayout _videoPlayer;
        static public SimpleExoPlayer player;
        public MaterialButton btn_back;
        public static string anime_id = "0";
        public static string anime_title = "0";
        public static string episode_id = "false";

        public static string playing_episode_id = "false";

        public static RelativeLayout _player_btn_skip;
        private PlayerView playerView;

        public static bool IsPlaying = false;
        public static bool IsVideoPlaying = false;
        public static bool IsNextEpisodeAvailable = false;
        public static bool IsNextEpisodeToStart = false;

        private long PlayingPosition = 0;
        public static string PlayingVideo;
        public static string VideoUrl;
        public static string CurrentEpisode = "false";
        public static string CurrentQuality;

        ImageButton exo_quality;
        public static ImageButton exo_next;
        public static ImageButton exo_prev;
        public static ImageButton exo_ff;
        public static ImageButton exo_rew;
        public static ImageButton exo_fullscreen;

        private static AnimeEpisodesCollection current_video;

        private static RelativeLayout _btn480;
        private static RelativeLayout _btn720;
        private static RelativeLayout _btn1080;
        private static ImageView _icon480;
        private static ImageView _icon720;
        private static ImageView _icon1080;

        public ISharedPreferences _settings;

        public static int currenttime = 0;

        private bool istimerstop = false;

        public TextView _episodes_animetitle;
        public AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipeRefreshLayout;

        private TextView _player_anime_title;
        private TextView _player_episode_title;
        public static System.Threading.Timer timer;
        public static MaterialButton _btn_player_close;

        private static string user_quality = "480";
        public static bool IfOrientationButton = false;

        private Dialog _qualityDialog;

        public static RelativeLayout _loaderSplash;

        public static string jsonString;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            _settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            token = _settings.GetString("registred_token", "");

            // "false" is the sentinel for no selected episode. Static state would otherwise keep
            // the index from a previous instance.
            CurrentEpisode = "false";
        }
        public override Android.Views.View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Bundle savedInstanceState)
        {
            // The fragment must be attached to a container, because its Context is used for the
            // player, dialog and adapter.
            _context = container.Context;
            view = inflater.Inflate(Resource.Layout.episodes_page, container, false);

            Activity.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.colorPrimaryDark));

            _loaderSplash = view.FindViewById<RelativeLayout>(Resource.Id.loader_splash);

            MainActivity.ignore_history = false;

            _settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            token = _settings.GetString("registred_token", "");

            player = new SimpleExoPlayer.Builder(_context).Build();
            player.AddListener(new PlayerListener(player));

            _gridView = view.FindViewById<GridView>(Resource.Id.episodes_gridview);
            _gridView.ItemClick += gridViewItemClick;

            SplashLoadingText = view.FindViewById<TextView>(Resource.Id.SplashLoadingText);

            btn_back = view.FindViewById<MaterialButton>(Resource.Id.btn_back);

            _videoPlayer = view.FindViewById<RelativeLayout>(Resource.Id.videoPlayer);

            exo_quality = view.FindViewById<ImageButton>(Resource.Id.exo_quality);
            exo_next = view.FindViewById<ImageButton>(Resource.Id.exo_next);
            exo_prev = view.FindViewById<ImageButton>(Resource.Id.exo_prev);
            exo_fullscreen = view.FindViewById<ImageButton>(Resource.Id.exo_fullscreen);

            _btn_player_close = view.FindViewById<MaterialButton>(Resource.Id.btn_player_close);

            _player_anime_title = view.FindViewById<TextView>(Resource.Id.player_anime_title);
            _player_episode_title = view.FindViewById<TextView>(Resource.Id.player_episode_title);

            _episodes_animetitle = view.FindViewById<TextView>(Resource.Id.episodes_animetitle);

            currTimeText = view.FindViewById<TextView>(Resource.Id.currTimeText);

            _player_btn_skip = view.FindViewById<RelativeLayout>(Resource.Id.player_btn_skip);
            _player_btn_skip.Click += _player_btn_skip_Click;

            exo_quality.Click += Exo_quality_Click;
            exo_fullscreen.Click += Exo_fullscreen_Click;

            // The player header shows only the text before the first "/". "A / B" gives "A ",
            // while the list header keeps the full title.
            _player_anime_title.Text = anime_title.Split("/")[0];
            _episodes_animetitle.Text = anime_title;

            // The saved preference seeds user_quality. Later changes made during playback are kept
            // only in memory.
            user_quality = _settings.GetString("user_quality", "480");

            _qualityDialog = new Dialog(_context);
            _qualityDialog.SetContentView(Resource.Layout.quality_dialog);
            _qualityDialog.Window.SetBackgroundDrawableResource(Resource.Color.bg_dialog_transparent);

            _btn480 = _qualityDialog.FindViewById<RelativeLayout>(Resource.Id.btn480);
            _btn720 = _qualityDialog.FindViewById<RelativeLayout>(Resource.Id.btn720);
            _btn1080 = _qualityDialog.FindViewById<RelativeLayout>(Resource.Id.btn1080);
            _icon480 = _qualityDialog.FindViewById<ImageView>(Resource.Id.icon480);
            _icon720 = _qualityDialog.FindViewById<ImageView>(Resource.Id.icon720);
            _icon1080 = _qualityDialog.FindViewById<ImageView>(Resource.Id.icon1080);

            _btn480.Click += _btn480_Click;
            _btn720.Click += _btn720_Click;
            _btn1080.Click += _btn1080_Click;

            timer?.Dispose();
            timer = new System.Threading.Timer((x) => UpdateView(), null, TimeSpan.FromMilliseconds(0), TimeSpan.FromMilliseconds(10));

            exo_next.Click += Exo_next_Click;
            exo_prev.Click += Exo_prev_Click;

            btn_back.Click += Btn_back_Click;
            _btn_player_close.Click += _btn_player_close_Click;

            if (Activity.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                exo_fullscreen.SetImageResource(Resource.Drawable.exo_icon_fullscreen_exit);
            }
            else
            {
                exo_fullscreen.SetImageResource(Resource.Drawable.exo_icon_fullscreen_enter);
            }

            // The comparison ignores case, and a missing status defaults to "user", so ads load
            // unless another status is stored.
            if (_settings.GetString("user_status", "user").ToUpper() == "USER")
            {
                MobileAds.Initialize(_context, new YandexInitializeListner());

                var yaBanner = view.FindViewById<BannerAdView>(Resource.Id.yaBanner);
                yaBanner.SetBannerAdEventListener(new YandexBannerAdEventListener(yaBanner, _context));
                yaBanner.SetAdUnitId("YOUR_AD_UNIT_ID");
                yaBanner.SetAdSize(AdSize.BANNER320x50);
                AdRequest adRequest = new AdRequest.Builder().Build();
                yaBanner.LoadAd(adRequest);
            }

            // Order matters: the adapter is created over EpisodesArray before LoadAnimeEpisodes
            // fills the list and notifies it.
            SetupEpisodesElements();
            LoadAnimeEpisodes();

            return view;
        }

        /// <summary>
        /// Rotates in the opposite direction of the current orientation. IfOrientationButton is
        /// true only when landscape was requested from this button.
        /// </summary>
        private void Exo_fullscreen_Click(object sender, EventArgs e)
        {
            if (Activity.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                exo_fullscreen.SetImageResource(Resource.Drawable.exo_icon_fullscreen_enter);
                IfOrientationButton = false;
                Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            }
            else
            {
                exo_fullscreen.SetImageResource(Resource.Drawable.exo_icon_fullscreen_exit);
                IfOrientationButton = true;
                Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Landscape;
            }
        }

        private void _btn1080_Click(object sender, EventArgs e)
        {
            // Choosing the quality already in use only closes the dialog, without reloading the
            // stream.
            if (user_quality != "1080")
            {
                updatequality("1080");
            }
            _qualityDialog.Dismiss();
        }

        private void _btn720_Click(object sender, EventArgs e)
        {
            if (user_quality != "720")
            {
                updatequality("720");
            }
            _qualityDialog.Dismiss();
        }

        private void _btn480_Click(object sender, EventArgs e)
        {
            if (user_quality != "480")
            {
                updatequality("480");
            }
            _qualityDialog.Dismiss();
        }

        /// <summary>
        /// Captures the current position before switching source, so the new quality resumes at the
        /// same point. InitializePlayer seeks only when the position is above 0.
        /// </summary>
        private void updatequality(string quality)
        {
            user_quality = quality;

            PlayingPosition = player.CurrentPosition;

            switch (quality)
            {
                case "480":
                    _icon480.Visibility = ViewStates.Visible;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Gone;

                    // current_video must already point at the playing episode; Exo_quality_Click
                    // refreshes it before the dialog opens.
                    InitializePlayer(current_video.video480, PlayingPosition, quality);
                    break;

                case "720":
                    _icon480.Visibility = ViewStates.Gone;
                    _icon720.Visibility = ViewStates.Visible;
                    _icon1080.Visibility = ViewStates.Gone;

                    InitializePlayer(current_video.video720, PlayingPosition, quality);
                    break;

                case "1080":
                    _icon480.Visibility = ViewStates.Gone;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Visible;

                    InitializePlayer(current_video.video1080, PlayingPosition, quality);
                    break;

                default:
                    _icon480.Visibility = ViewStates.Visible;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Gone;

                    InitializePlayer(current_video.video480, PlayingPosition, quality);
                    break;
            }
        }

        /// <summary>
        /// Undoes what InitializePlayer set: visibility, IsPlaying, full screen, keep-screen-on and
        /// the hidden menu.
        /// </summary>
        private void _btn_player_close_Click(object sender, EventArgs e)
        {
            player.Stop();

            _videoPlayer.Visibility = ViewStates.Gone;
            IsPlaying = false;
            Activity.Window.ClearFlags(WindowManagerFlags.Fullscreen);
            Activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
            MainActivity.menu.Visibility = ViewStates.Visible;
            IfOrientationButton = false;
            exo_fullscreen.SetImageResource(Resource.Drawable.exo_icon_fullscreen_enter);
            // Forces portrait first, then drops the lock so orientation follows the device again.
            Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
            Activity.RequestedOrientation = Android.Content.PM.ScreenOrientation.Unspecified;
        }

        private void Btn_back_Click(object sender, EventArgs e)
        {
            FragmentManager.PopBackStack();
        }

        private void Exo_rew_Click(object sender, EventArgs e)
        {
            player.SeekTo(player.CurrentPosition - 5000);
        }

        private void Exo_ff_Click(object sender, EventArgs e)
        {
            player.SeekTo(player.CurrentPosition + 10000);
        }

        private void _player_btn_skip_Click(object sender, EventArgs e)
        {
            var SeekTipe = 0L;

            Console.WriteLine("Anime Episode: " + currenttime.ToString()
                + ">>" + int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].op_start).ToString()
                + ">>" + int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].op_end).ToString()
                + ">>" + int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].en_start).ToString()
                + ">>" + int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].en_end).ToString());

            // Same inclusive ranges as update_timer, but without the non-"0" guard. The opening
            // range is tested first, so it wins if the two ranges overlap.
            if (currenttime >= int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].op_start) && currenttime <= int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].op_end))
            {
                // Bounds are in seconds and SeekTo takes milliseconds: op_end "90" gives 90 * 1000
                // + 700 = 90,700 ms.
                SeekTipe = (int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].op_end) * 1000) + 700;

                player.SeekTo(SeekTipe);

                _player_btn_skip.Visibility = ViewStates.Gone;
            }
            else if (currenttime >= int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].en_start) && currenttime <= int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].en_end))
            {
                SeekTipe = (int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].en_end) * 1000) + 700;

                player.SeekTo(SeekTipe);

                _player_btn_skip.Visibility = ViewStates.Gone;
            }
        }

        private void UpdateView()
        {
            try
            {
                Activity.RunOnUiThread(() => update_timer());
            }
            catch (System.Exception e)
            {
                // Any exception from marshalling (for example when the fragment no longer has an
                // Activity) disposes the shared timer. Position and skip tracking then stop until
                // the next OnCreateView.
                istimerstop = true;
                timer.Dispose();
            }
        }

        private void update_timer()
        {
            try
            {
                // Whole seconds, truncated: 83,450 ms becomes 83. The op/en bounds are compared in
                // the same unit.
                currenttime = Convert.ToInt32(player.CurrentPosition / 1000);

                // The skip button shows only inside an inclusive op or en range whose bounds are
                // both non-"0". If CurrentEpisode is still "false" or a bound is not an integer,
                // int.Parse throws and the button keeps its previous visibility.
                if (currenttime >= int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].op_start) && currenttime <= int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].op_end) && EpisodesArray[int.Parse(CurrentEpisode)].op_start != "0" && EpisodesArray[int.Parse(CurrentEpisode)].op_end != "0")
                {
                    _player_btn_skip.Visibility = ViewStates.Visible;
                }
                else if (currenttime >= int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].en_start) && currenttime <= int.Parse(EpisodesArray[int.Parse(CurrentEpisode)].en_end) && EpisodesArray[int.Parse(CurrentEpisode)].en_start != "0" && EpisodesArray[int.Parse(CurrentEpisode)].en_end != "0")
                {
                    _player_btn_skip.Visibility = ViewStates.Visible;
                }
                else
                {
                    _player_btn_skip.Visibility = ViewStates.Gone;
                }
            }
            catch
            {
            }

            // Each concern has its own try, so a failure in the skip check cannot stop the
            // screen-on flag or auto-advance from updating.
            try
            {
                if (IsVideoPlaying)
                {
                    Activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);
                }
                else
                {
                    Activity.Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
                }
            }
            catch
            {
            }

            try
            {
                // InitializePlayer clears this flag. Once the next episode starts, later ticks do
                // not advance again.
                if (IsNextEpisodeToStart)
                {
                    PlayNextEpisode();
                }
            }
            catch
            {
            }
        }

        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            EpisodesArray.Clear();
            LoadAnimeEpisodes();
            SetupEpisodesElements();
        }

        /// <summary>
        /// Rebuilds EpisodesArray from the static jsonString. Clearing first keeps a reload from
        /// duplicating entries.
        /// </summary>
        public void LoadAnimeEpisodes()
        {
            try
            {
                EpisodesArray.Clear();
                JObject json = JObject.Parse(jsonString);

                List<JToken> mainObjectsFromJson = json.Children().ToList();

                foreach (JProperty mainItemInJson in mainObjectsFromJson)
                {
                    mainItemInJson.CreateReader();

                    switch (mainItemInJson.Name)
                    {
                        case "information":
                            foreach (JObject item in mainItemInJson.Values())
                            {
                                int counter = (int)item["counter"];
                            }
                            break;
                        // Each value under "data" becomes one episode in response order. That
                        // order defines grid positions, CurrentEpisode indexes and next/previous.
                        case "data":
                            foreach (JObject jo in mainItemInJson.Values())
                            {
                                string screenshot = (string)jo["screenshot"];

                                string episodeId = (string)jo["episode_id"];
                                string episodeTitle = (string)jo["episode_title"];
                                string video480 = (string)jo["video480"];
                                string video720 = (string)jo["video720"];
                                string video1080 = (string)jo["video1080"];
                                string fhd_available = (string)jo["fhd_available"];
                                string hd_available = (string)jo["hd_available"];
                                string is_saw = (string)jo["visibility"];
                                string views = (string)jo["views"];
                                // Skip bounds are kept as strings and parsed on every use, so
                                // non-numeric values only fail later, inside the callers' catches.
                                string op_start = (string)jo["op_start"], op_end = (string)jo["op_end"];
                                string en_start = (string)jo["en_start"], en_end = (string)jo["en_end"];

                                EpisodesArray.Add(new AnimeEpisodesCollection
                                {
                                    episodeId = episodeId,
                                    episodeTitle = episodeTitle,
                                    screenshot = screenshot,
                                    video480 = video480,
                                    video720 = video720,
                                    video1080 = video1080,
                                    fhd_available = fhd_available,
                                    hd_available = hd_available,
                                    views = views,
                                    is_saw = is_saw,
                                    op_start = op_start,
                                    op_end = op_end,
                                    en_start = en_start,
                                    en_end = en_end,
                                });
                            }
                            break;
                    }
                }

                // The adapter must already exist; OnCreateView calls SetupEpisodesElements before
                // this for that reason.
                _EpisodesAdapter.NotifyDataSetChanged();

                UpdateUiElements();
            }
            catch (Exception e)
            {
                // Any parse failure is only reported, and EpisodesArray keeps whatever entries
                // were added before it.
                YandexMetrica.ReportError("Episodes loader", e.Message);
            }
        }

        void Exo_prev_Click(object sender, EventArgs e)
        {
            PlayPreviousEpisode();
        }

        void Exo_next_Click(object sender, EventArgs e)
        {
            PlayNextEpisode();
        }

        /// <summary>
        /// Rereads the episode from CurrentEpisode so the quality buttons and updatequality act on
        /// the episode now playing.
        /// </summary>
        void Exo_quality_Click(object sender, EventArgs e)
        {
            current_video = EpisodesArray[Convert.ToInt32(CurrentEpisode)];

            // Only the exact value "0" hides a quality option; any other value, including null,
            // leaves it visible.
            if (current_video.hd_available == "0")
            {
                _btn720.Visibility = ViewStates.Gone;
            }
            else
            {
                _btn720.Visibility = ViewStates.Visible;
            }

            if (current_video.fhd_available == "0")
            {
                _btn1080.Visibility = ViewStates.Gone;
            }
            else
            {
                _btn1080.Visibility = ViewStates.Visible;
            }

            switch (user_quality)
            {
                case "480":
                    _icon480.Visibility = ViewStates.Visible;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Gone;
                    break;

                case "720":
                    _icon480.Visibility = ViewStates.Gone;
                    _icon720.Visibility = ViewStates.Visible;
                    _icon1080.Visibility = ViewStates.Gone;
                    break;

                case "1080":
                    _icon480.Visibility = ViewStates.Gone;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Visible;
                    break;

                default:
                    _icon480.Visibility = ViewStates.Visible;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Gone;
                    break;
            }
            _qualityDialog.Show();
        }

        /// <summary>
        /// async void: exceptions cannot reach the caller, so everything after the orientation icon
        /// runs inside the try.
        /// </summary>
        async void gridViewItemClick(object sender, Android.Widget.AdapterView.ItemClickEventArgs args)
        {
            if (Activity.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                exo_fullscreen.SetImageResource(Resource.Drawable.exo_icon_fullscreen_exit);
            }
            else
            {
                exo_fullscreen.SetImageResource(Resource.Drawable.exo_icon_fullscreen_enter);
            }

            try
            {
                // CurrentEpisode stores the grid position as a string. Positions match
                // EpisodesArray indexes because the adapter is built over that list.
                CurrentEpisode = args.Position.ToString();

                current_video = EpisodesArray[args.Position];

                playing_episode_id = EpisodesArray[args.Position].episodeId;

                // The episode is marked as seen before playback starts. If this call throws, the
                // catch swallows it and nothing plays.
                await api.MakeSaw(anime_id, playing_episode_id);

                // Fallback order is 1080, then 720, then 480. A higher stream is used only when
                // its flag is exactly "1".
                switch (user_quality)
                {
                    case "480":
                        InitializePlayer(EpisodesArray[args.Position].video480, 0, "480");
                        break;
                    case "720":
                        if (EpisodesArray[args.Position].hd_available == "1")
                        {
                            InitializePlayer(EpisodesArray[args.Position].video720, 0, "720");
                        }
                        else
                        {
                            InitializePlayer(EpisodesArray[args.Position].video480, 0, "480");
                        }
                        break;
                    case "1080":
                        if (EpisodesArray[args.Position].fhd_available == "1")
                        {
                            InitializePlayer(EpisodesArray[args.Position].video1080, 0, "1080");
                        }
                        else
                        {
                            if (EpisodesArray[args.Position].hd_available == "1")
                            {
                                InitializePlayer(EpisodesArray[args.Position].video720, 0, "720");
                            }
                            else
                            {
                                InitializePlayer(EpisodesArray[args.Position].video480, 0, "480");
                            }
                        }
                        break;
                    default:
                        InitializePlayer(EpisodesArray[args.Position].video480, 0, "480");
                        break;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void SetupEpisodesElements()
        {
            _EpisodesAdapter = new AnimeEpisodesAdapter(_context, EpisodesArray);
            _gridView.Adapter = _EpisodesAdapter;
        }

        public async void UpdateUiElements()
        {
            _EpisodesAdapter.NotifyDataSetChanged();

            // Resumes from the static playback state left by an earlier instance, for example
            // after the fragment is recreated. It takes priority over opening episode_id.
            if (IsPlaying)
            {
                current_video = EpisodesArray[Convert.ToInt32(CurrentEpisode)];

                InitializePlayer(PlayingVideo, PlayingPosition, CurrentQuality);
            }
            else if (episode_id != "false")
            {
                // episode_id is 1-based while EpisodesArray is 0-based: episode_id "3" selects
                // index 2.
                CurrentEpisode = (int.Parse(episode_id) - 1).ToString();

                current_video = EpisodesArray[int.Parse(CurrentEpisode)];

                await api.MakeSaw(anime_id, episode_id);

                switch (user_quality)
                {
                    case "480":
                        CurrentQuality = "480";
                        InitializePlayer(current_video.video480, 0, CurrentQuality);
                        break;
                    case "720":
                        if (EpisodesArray[int.Parse(CurrentEpisode)].hd_available == "1")
                        {
                            CurrentQuality = "720";
                            InitializePlayer(current_video.video720, 0, CurrentQuality);
                        }
                        else
                        {
                            CurrentQuality = "480";
                            InitializePlayer(current_video.video480, 0, CurrentQuality);
                        }
                        break;
                    case "1080":
                        if (EpisodesArray[int.Parse(CurrentEpisode)].fhd_available == "1")
                        {
                            CurrentQuality = "1080";
                            InitializePlayer(current_video.video1080, 0, CurrentQuality);
                        }
                        else
                        {
                            if (EpisodesArray[int.Parse(CurrentEpisode)].hd_available == "1")
                            {
                                CurrentQuality = "720";
                                InitializePlayer(current_video.video720, 0, CurrentQuality);
                            }
                            else
                            {
                                CurrentQuality = "480";
                                InitializePlayer(current_video.video480, 0, CurrentQuality);
                            }
                        }
                        break;
                    default:
                        CurrentQuality = "480";
                        InitializePlayer(current_video.video480, 0, CurrentQuality);
                        break;
                }
            }

            // Keeps current_video in step with CurrentEpisode whenever an episode has been
            // selected. "false" means none has.
            if (CurrentEpisode != "false")
            {
                current_video = EpisodesArray[int.Parse(CurrentEpisode)];
            }
        }

        /// <summary>
        /// CurrentEpisode must be numeric here; Convert.ToInt32 throws FormatException on "false".
        /// Callers set it before calling.
        /// </summary>
        public void InitializePlayer(string video, long position = 0, string quality = "480")
        {
            // These checks run in order and later ones override earlier ones. With 5 episodes and
            // index 4, the first check shows both buttons and the second then hides next. A single
            // episode always ends with both hidden.
            if (Convert.ToInt32(CurrentEpisode) > 0 && Convert.ToInt32(CurrentEpisode) < _EpisodesAdapter.Count)
            {
                exo_next.Visibility = ViewStates.Visible;
                exo_prev.Visibility = ViewStates.Visible;
                IsNextEpisodeAvailable = true;
            }

            if (Convert.ToInt32(CurrentEpisode) > 0 && Convert.ToInt32(CurrentEpisode) == _EpisodesAdapter.Count - 1)
            {
                exo_next.Visibility = ViewStates.Gone;
                exo_prev.Visibility = ViewStates.Visible;
                IsNextEpisodeAvailable = false;
            }

            if (Convert.ToInt32(CurrentEpisode) == 0 && _EpisodesAdapter.Count > 1)
            {
                exo_next.Visibility = ViewStates.Visible;
                exo_prev.Visibility = ViewStates.Gone;
                IsNextEpisodeAvailable = true;
            }

            if (_EpisodesAdapter.Count == 1)
            {
                exo_next.Visibility = ViewStates.Gone;
                exo_prev.Visibility = ViewStates.Gone;
                IsNextEpisodeAvailable = false;
            }

            var qualitySuffix = "";

            // The playing quality becomes the in-memory preference, so a forced downgrade carries
            // over to later episodes.
            user_quality = quality;

            switch (quality)
            {
                case "480":
                    _icon480.Visibility = ViewStates.Visible;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Gone;
                    qualitySuffix = "";
                    CurrentQuality = "480";
                    break;

                case "720":
                    _icon480.Visibility = ViewStates.Gone;
                    _icon720.Visibility = ViewStates.Visible;
                    _icon1080.Visibility = ViewStates.Gone;
                    qualitySuffix = " HD";
                    CurrentQuality = "720";
                    break;

                case "1080":
                    _icon480.Visibility = ViewStates.Gone;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Visible;
                    qualitySuffix = " FHD";
                    CurrentQuality = "1080";
                    break;

                default:
                    _icon480.Visibility = ViewStates.Visible;
                    _icon720.Visibility = ViewStates.Gone;
                    _icon1080.Visibility = ViewStates.Gone;
                    qualitySuffix = "";
                    CurrentQuality = "480";
                    break;
            }

            _videoPlayer.Visibility = ViewStates.Visible;

            // The player view is attached on every call, so the shared player also renders after
            // the fragment is recreated.
            playerView = view.FindViewById<PlayerView>(Resource.Id.player);
            playerView.Player = player;

            VideoUrl = video;
            player.SetMediaItem(MediaItem.FromUri(VideoUrl));
            player.Prepare();

            _player_episode_title.Text = current_video.episodeTitle + qualitySuffix;

            // The item set just before is the only one, hence window index 0. Position 0 starts
            // from the beginning without seeking.
            if (position > 0)
            {
                player.SeekTo(0, position);
            }
            player.Play();

            IsNextEpisodeToStart = false;

            // Reported after the title is set, so the event name includes the quality suffix, for
            // example " HD".
            YandexMetrica.ReportEvent(_player_anime_title.Text + ": " + _player_episode_title.Text);

            IsPlaying = true;
            Activity.Window.AddFlags(WindowManagerFlags.KeepScreenOn);

            // Full-screen mode and hiding the app menu apply only in landscape;
            // _btn_player_close_Click undoes both.
            if (Activity.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
            {
                Activity.Window.AddFlags(WindowManagerFlags.Fullscreen);
                MainActivity.menu.Visibility = ViewStates.Gone;
            }
        }

        public void PlayNextEpisode()
        {
            // The index is not bounds-checked here; an out-of-range index throws
            // ArgumentOutOfRangeException to the caller.
            CurrentEpisode = (int.Parse(CurrentEpisode) + 1).ToString();
            current_video = EpisodesArray[int.Parse(CurrentEpisode)];

            switch (CurrentQuality)
            {
                case "480":
                    InitializePlayer(EpisodesArray[int.Parse(CurrentEpisode)].video480, 0, CurrentQuality);
                    break;

                case "720":
                    // Downgrades only when the next episode lacks the current quality: 1080 with
                    // fhd "0" and hd "1" becomes 720. The lowered value then sticks for following
                    // episodes.
                    if (current_video.hd_available == "0")
                    {
                        CurrentQuality = "480";
                    }
                    InitializePlayer(CurrentQuality == "720" ? current_video.video720 : current_video.video480, 0, CurrentQuality);
                    break;

                case "1080":
                    if (current_video.fhd_available == "0")
                    {
                        if (current_video.hd_available != "0")
                        {
                            CurrentQuality = "720";
                        }
                        else
                        {
                            CurrentQuality = "480";
                        }
                    }
                    InitializePlayer(CurrentQuality == "1080" ? current_video.video1080 : CurrentQuality == "720" ? current_video.video720 : current_video.video480, 0, CurrentQuality);
                    break;

                default:
                    InitializePlayer(EpisodesArray[int.Parse(CurrentEpisode)].video480, 0, CurrentQuality);
                    break;
            }
        }

        public void PlayPreviousEpisode()
        {
            // Not bounds-checked either; going below index 0 throws ArgumentOutOfRangeException.
            CurrentEpisode = (int.Parse(CurrentEpisode) - 1).ToString();
            current_video = EpisodesArray[int.Parse(CurrentEpisode)];

            switch (CurrentQuality)
            {
                case "480":
                    InitializePlayer(EpisodesArray[int.Parse(CurrentEpisode)].video480, 0, CurrentQuality);
                    break;

                case "720":
                    if (current_video.hd_available == "0")
                    {
                        CurrentQuality = "480";
                    }
                    InitializePlayer(CurrentQuality == "720" ? current_video.video720 : current_video.video480, 0, CurrentQuality);
                    break;

                case "1080":
                    if (current_video.fhd_available == "0")
                    {
                        if (current_video.hd_available != "0")
                        {
                            CurrentQuality = "720";
                        }
                        else
                        {
                            CurrentQuality = "480";
                        }
                    }
                    InitializePlayer(CurrentQuality == "1080" ? current_video.video1080 : CurrentQuality == "720" ? current_video.video720 : current_video.video480, 0, CurrentQuality);
                    break;

                default:
                    InitializePlayer(EpisodesArray[int.Parse(CurrentEpisode)].video480, 0, CurrentQuality);
                    break;
            }
        }
    }
}
