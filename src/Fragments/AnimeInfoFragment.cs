/*
 * Shows one anime's detail page. OnCreateView binds the layout and fills it from AnimeJson, which
 * the caller must set before the fragment is shown. It then requests similar titles for anime_id
 * and wires up the buttons. load_anime_info can also start a countdown: a one-shot 500 ms
 * System.Timers.Timer fires on a pool thread, and Timer_Elapsed moves update_timer onto the UI
 * thread and rearms the timer until istimerstop is set or OnDestroyView unhooks it. Tapping a
 * similar title or Play replaces this page in frameLayout and pushes a back-stack entry, while the
 * favourite button toggles server-side state using the stored token.
 */
namespace CysaVel.Fragments
{
    using Android.App;
    using Android.Content;
    using Android.OS;
    using Android.Preferences;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using AndroidX.RecyclerView.Widget;
    using CysaVel.Functions;
    using Com.Yandex.Mobile.Ads.Banner;
    using Com.Yandex.Mobile.Ads.Common;
    using Com.Yandex.Metrica;
    using Google.Android.Material.Button;
    using Java.IO;
    using Newtonsoft.Json.Linq;
    using Square.Picasso;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Timers;
    using Xamarin.Essentials;

    public class AnimeInfoFragment : Fragment
    {

        View view;
        public Context _context;
        public TextView SplashLoadingText, RusTitle, EngTitle, Categories, Description, Director, Year, Episodesdata, open_description, textNextEpisode, _RatingVotes, _RatingData, _Typedata, _TypeLabel, _Director;
        public ImageView posterimg;
        api_class api = new api_class();
        /// <summary>
        /// Set by whoever creates the fragment before it is attached; load_similar and the
        /// favourite and Play requests put it into their URLs.
        /// </summary>
        public string anime_id = "0";
        public string anime_title = "0";
        /// <summary>
        /// AnimeJson must already hold the details JSON when OnCreateView runs, because
        /// load_anime_info parses it synchronously and only reports a failure.
        /// </summary>
        public string AnimeJson, SimilarJson;
        public TabHost tabHost;
        public TabHost.TabSpec tabSpec;
        public RecyclerView _recyclerView1;
        public RecyclerView.LayoutManager mLayoutManager;
        public AnimeInfoSimilarRecycler mAdapter;
        public LinearLayout SimilarDesc, timerLayoutDesc;
        public System.Timers.Timer timer = new System.Timers.Timer();
        TextView TextTimer;
        /// <summary>
        /// timer_data holds the countdown target as Unix seconds in text form, parsed again on
        /// every tick by update_timer.
        /// </summary>
        string dt, timer_data = "";
        public ISharedPreferences _settings;
        /// <summary>
        /// Mirrors the server's favourite flag; "NO" makes Fav_btn_Click send add_favorite, and any
        /// other value makes it send delete_favorite.
        /// </summary>
        string is_favorite = "NO";
        MaterialButton fav_btn, btn_back;
        public Button btn_Play;
        RelativeLayout raspDayPanel;
        bool is_open = false;
        TextView day1, day2, day3, day4, day5, day6, day7, day_calendar1, day_calendar2, day_calendar3, day_calendar4, day_calendar5, day_calendar6, day_calendar7;
        /// <summary>
        /// Prefix taken from the similar list's information block and prepended to each similar
        /// poster path.
        /// </summary>
        string poster_link = "";
        /// <summary>
        /// Backing list shared with mAdapter; load_similar clears and refills this same instance,
        /// so the adapter sees new rows after NotifyDataSetChanged.
        /// </summary>
        public List<SimilarAnimes> Anime = new List<SimilarAnimes>();
        int animes_count = 0;
        public static RelativeLayout _loaderSplash;
        /// <summary>
        /// Set once update_timer or UpdateView fails; Timer_Elapsed then stops rearming, so the
        /// countdown ends for the rest of this fragment's life.
        /// </summary>
        bool istimerstop = false;
        FileCache _cache = new FileCache();
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Shared static flag; AutorisationFragment.GoToMain sets it to true, and opening this
            // page clears it.
            MainActivity.ignore_history = false;
            _settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {

            _context = container.Context;
            view = inflater.Inflate(Resource.Layout.anime_description, container, false);

            Activity.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.colorPrimaryDark));

            // Subscribed before load_anime_info can start the timer, so the first tick has a
            // handler; OnDestroyView removes it again.
            timer.Elapsed += Timer_Elapsed;
            // All setup runs inside one try, so a failure in any step skips the remaining steps
            // and reports the message, and the partly bound view is still returned.
            try
            {
                posterimg = view.FindViewById<ImageView>(Resource.Id.fufunsea);
                SplashLoadingText = view.FindViewById<TextView>(Resource.Id._splashLoadingText);
                RusTitle = view.FindViewById<TextView>(Resource.Id._RusTitle);
                Categories = view.FindViewById<TextView>(Resource.Id._Categories);
                Description = view.FindViewById<TextView>(Resource.Id._Description);
                Director = view.FindViewById<TextView>(Resource.Id._Director);
                Year = view.FindViewById<TextView>(Resource.Id._Year);
                Episodesdata = view.FindViewById<TextView>(Resource.Id._Episodes);
                textNextEpisode = view.FindViewById<TextView>(Resource.Id.textNextEpisode);
                fav_btn = view.FindViewById<MaterialButton>(Resource.Id.btn_fav);
                btn_back = view.FindViewById<MaterialButton>(Resource.Id.btn_back);
                TextTimer = view.FindViewById<TextView>(Resource.Id.TextTimer);
                timerLayoutDesc = view.FindViewById<LinearLayout>(Resource.Id.timerLayoutDesc);
                SimilarDesc = view.FindViewById<LinearLayout>(Resource.Id._SimilarDesc);
                btn_Play = view.FindViewById<Button>(Resource.Id.btn_play);
                _recyclerView1 = view.FindViewById<RecyclerView>(Resource.Id._recyclerView1);
                raspDayPanel = view.FindViewById<RelativeLayout>(Resource.Id.RaspDayPanel);
                _Typedata = view.FindViewById<TextView>(Resource.Id._Typedata);
                _TypeLabel = view.FindViewById<TextView>(Resource.Id._TypeLabel);
                _Director = view.FindViewById<TextView>(Resource.Id._DirectorLabel);
                day1 = view.FindViewById<TextView>(Resource.Id.day1);
                day2 = view.FindViewById<TextView>(Resource.Id.day2);
                day3 = view.FindViewById<TextView>(Resource.Id.day3);
                day4 = view.FindViewById<TextView>(Resource.Id.day4);
                day5 = view.FindViewById<TextView>(Resource.Id.day5);
                day6 = view.FindViewById<TextView>(Resource.Id.day6);
                day7 = view.FindViewById<TextView>(Resource.Id.day7);
                day_calendar1 = view.FindViewById<TextView>(Resource.Id.day_calendar1);
                day_calendar2 = view.FindViewById<TextView>(Resource.Id.day_calendar2);
                day_calendar3 = view.FindViewById<TextView>(Resource.Id.day_calendar3);
                day_calendar4 = view.FindViewById<TextView>(Resource.Id.day_calendar4);
                day_calendar5 = view.FindViewById<TextView>(Resource.Id.day_calendar5);
                day_calendar6 = view.FindViewById<TextView>(Resource.Id.day_calendar6);
                day_calendar7 = view.FindViewById<TextView>(Resource.Id.day_calendar7);
                open_description = view.FindViewById<TextView>(Resource.Id.open_description);
                _RatingVotes = view.FindViewById<TextView>(Resource.Id._RaitingVotes);
                _RatingData = view.FindViewById<TextView>(Resource.Id._RaitingData);

                // load_anime_info needs every view above to be bound first. load_similar is async
                // void and only starts its request here; its rows go into Anime, which the adapter
                // created below wraps.
                load_anime_info();
                load_similar();

                mLayoutManager = new LinearLayoutManager(_context);
                _recyclerView1.SetLayoutManager(mLayoutManager);
                // The adapter keeps this same Anime list, so titles that load_similar adds later
                // appear once it calls NotifyDataSetChanged.
                mAdapter = new AnimeInfoSimilarRecycler(Anime);
                mAdapter.ItemClick += OnItemClick;
                mAdapter.NotifyDataSetChanged();

                _recyclerView1.SetAdapter(mAdapter);

                btn_Play.Click += Btn_Play_Click;
                fav_btn.Click += Fav_btn_Click;
                btn_back.Click += Btn_back_Click;
                open_description.Click += Open_description_Click;


                // Banner ads load only when the stored user_status, upper-cased, is USER. The
                // default "user" counts as USER, and AutorisationFragment writes the real value
                // after a login.
                if (_settings.GetString("user_status", "user").ToUpper() == "USER")
                {
                    MobileAds.Initialize(_context, new YandexInitializeListner());
                    var adView = view.FindViewById<BannerAdView>(Resource.Id.banneradanime);
                    adView.SetBannerAdEventListener(new YandexBannerAdEventListener(adView, _context));
                    adView.SetAdUnitId("YOUR_AD_UNIT_ID");
                    adView.SetAdSize(AdSize.StickySize(Activity.Display.Width));
                    var adRequest = new AdRequest.Builder().Build();
                    adView.LoadAd(adRequest);
                }

            }
            catch (Exception ex)
            {
                YandexMetrica.ReportError("Anime Info", ex.Message);
            }
            return view;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Unhooking the handler and stopping the timer keep later ticks from touching views
            // that no longer exist.
            timer.Elapsed -= Timer_Elapsed;
            timer.Stop();
        }

        /// <summary>
        /// Runs on a thread-pool thread. Because AutoReset is false, the handler rearms the timer
        /// itself, giving one tick per 500 ms until istimerstop becomes true.
        /// </summary>
        void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (!istimerstop)
            {
                UpdateView();
                timer.Start();
            }
        }

        /// <summary>
        /// Switches the description between 8 visible lines and no limit, and changes the link text
        /// to match.
        /// </summary>
        void Open_description_Click(object sender, EventArgs e)
        {
            if (is_open)
            {
                open_description.Text = Resources.GetString(Resource.String.open_description);
                Description.SetMaxLines(8);
                is_open = false;
            }
            else
            {
                open_description.Text = Resources.GetString(Resource.String.close_description);
                Description.SetMaxLines(int.MaxValue);
                is_open = true;
            }
        }

        void Btn_back_Click(object sender, EventArgs e)
        {
            FragmentManager.PopBackStack();
        }

        /// <summary>
        /// Fetches similar titles for anime_id and rebuilds Anime. Properties are walked in
        /// document order: information sets animes_count and poster_link, and data adds one
        /// SimilarAnimes per object, with poster_link prepended to its poster. So information must
        /// come before data, or the posters get the old prefix, which is empty on first load. Parse
        /// or shape errors are reported and leave Anime cleared or partly filled.
        /// </summary>
        public async void load_similar()
        {
            Anime.Clear();
            SimilarJson = await api.GetAsync(api.GetApiDomain() + "/similar_anime/" + anime_id);
            try
            {
                JObject ser = JObject.Parse(SimilarJson);
                List<JToken> data = ser.Children().ToList();
                foreach (JProperty item in data)
                {
                    item.CreateReader();
                    switch (item.Name)
                    {
                        case "information":
                            // Every element must be a JSON object; anything else throws on the
                            // JObject cast and lands in the catch.
                            foreach (JObject anime_info in item.Values())
                            {
                                animes_count = (Int32)anime_info["counter"];
                                poster_link = (string)anime_info["image_link"];
                            }
                            break;
                        case "data":
                            foreach (JObject anime_info in item.Values())
                            {
                                Anime.Add(new SimilarAnimes { title = (string)anime_info["title"], poster = poster_link + (string)anime_info["poster"],
                                    id = (string)anime_info["anime_id"], type = (string)anime_info["type"], year = (string)anime_info["year"] });
                            }
                            break;
                    }
                }
                mAdapter.NotifyDataSetChanged();

                // The section is shown only for two or more items; for example, a single similar
                // title leaves Count at 1, so SimilarDesc stays Gone.
                if (Anime.Count > 1)
                {
                    SimilarDesc.Visibility = ViewStates.Visible;
                }
                else
                {
                    SimilarDesc.Visibility = ViewStates.Gone;
                }

            }
            catch (Exception ex)
            {
                YandexMetrica.ReportError("Anime Info Similar Loader", ex.Message);
            }
        }
        /// <summary>
        /// Fills the detail views from the data property of AnimeJson. Each object in it overwrites
        /// the views, so the last one wins. A missing key yields null and throws at ToString, which
        /// aborts the rest of the fill and reports it.
        /// </summary>
        public void load_anime_info()
        {
            try
            {
                JObject ser = JObject.Parse(AnimeJson);
                List<JToken> data = ser.Children().ToList();
                foreach (JProperty item in data)
                {
                    item.CreateReader();
                    switch (item.Name)
                    {
                        case "data":
                            foreach (JObject anime_info in item.Values())
                            {
                                var ImageFile = System.IO.Path.Combine(FileSystem.CacheDirectory, anime_info["poster"].ToString().Split("/")[4]);
                                if (System.IO.File.Exists(ImageFile))
                                {
                                    // A cached copy is loaded from disk; otherwise the URL is
                                    // fetched into a PicassoTarget that is given the same file
                                    // name and the poster tag.
                                    Picasso.Get().Load(new File(ImageFile)).Placeholder(Resource.Mipmap.baseanimeimg).Into(posterimg);
                                }
                                else
                                {
                                    Picasso.Get().Load(anime_info["poster"].ToString()).Placeholder(Resource.Mipmap.baseanimeimg).Into(new PicassoTarget(posterimg, anime_info["poster"].ToString().Split("/")[4], "poster"));
                                }
                                RusTitle.Text = anime_info["anime_title"].ToString() + " / " + anime_info["eng_title"].ToString();
                                Categories.Text = anime_info["cats"].ToString();
                                Description.Text = anime_info["description"].ToString().Replace("<br>", "");
                                // An empty director hides both the label and the value; the text
                                // is still assigned below.
                                if (anime_info["director"].ToString().Length == 0)
                                {
                                    _Director.Visibility = ViewStates.Gone;                                
                                    Director.Visibility = ViewStates.Gone;                                
                                }
                                Director.Text = anime_info["director"].ToString();
                                Year.Text = anime_info["year"].ToString();
                                Episodesdata.Text = anime_info["episodes_count"].ToString() + " из " + anime_info["total_episodes"].ToString();
                                is_favorite = anime_info["is_favorite"].ToString();
                                // Replaces the $votes marker in the text from the layout, so it
                                // relies on the freshly inflated view, where the marker is still
                                // present.
                                _RatingVotes.Text = _RatingVotes.Text.Replace("$votes", anime_info["votes"].ToString());
                                _RatingData.Text = anime_info["rating"].ToString();
                                _Typedata.Text = anime_info["type"].ToString();
                                // Type "0" hides the type row, although its text was already set
                                // above.
                                if (anime_info["type"].ToString() == "0")
                                {
                                    _Typedata.Visibility = ViewStates.Gone;
                                    _TypeLabel.Visibility = ViewStates.Gone;
                                }
                                // With no released episodes, Play is disabled, gets the disabled
                                // background and shows an unknown-date note; otherwise it gets the
                                // normal look and label.
                                if (anime_info["episodes_count"].ToString() == "0")
                                {
                                    btn_Play.Enabled = false;
                                    btn_Play.Text = Resources.GetString(Resource.String.btn_play_disabled);
                                    textNextEpisode.Text = Resources.GetString(Resource.String._unknow_datetime);
                                    btn_Play.Background = Resources.GetDrawable(Resource.Drawable.cyvolinbtndisable);
                                }
                                else
                                {
                                    btn_Play.Enabled = true;
                                    btn_Play.Background = Resources.GetDrawable(Resource.Drawable.cyvolinbtn);
                                    btn_Play.Text = Resources.GetString(Resource.String.btn_play);
                                    textNextEpisode.Text = Resources.GetString(Resource.String.next_episode);
                                }
                                // The tint follows is_favorite: "NO" uses colorbtn and any other
                                // value uses colorbtn_dark, the same pairing that Fav_btn_Click
                                // applies.
                                if (anime_info["is_favorite"].ToString() == "NO")
                                {
                                    fav_btn.BackgroundTintList = Resources.GetColorStateList(Resource.Color.colorbtn);
                                }
                                else
                                {
                                    fav_btn.BackgroundTintList = Resources.GetColorStateList(Resource.Color.colorbtn_dark);
                                }
                                // Any value other than none starts the countdown: update_timer
                                // shows it at once, then the one-shot timer ticks every 500 ms
                                // through Timer_Elapsed.
                                if (anime_info["timer"].ToString() == "none")
                                {
                                    timerLayoutDesc.Visibility = ViewStates.Gone;
                                }
                                else
                                {
                                    timer_data = anime_info["timer"].ToString();
                                    update_timer();
                                    timer.Interval = 500;
                                    timer.AutoReset = false;
                                    timer.Start();
                                    timerLayoutDesc.Visibility = ViewStates.Visible;
                                }
                                // Runs after the episode-count branch, so a non-zero last_episode
                                // replaces whichever Play label was set there with a label naming
                                // that episode.
                                if (anime_info["last_episode"].ToString() != "0")
                                {
                                    btn_Play.Text = "Продолжить с " + anime_info["last_episode"].ToString() + " серии";
                                }

                                // The days array must hold at least seven entries, one per
                                // calendar slot. A day_of_week from 1 to 7 highlights the matching
                                // day pair in colorbtn, for example "3" colours day3 and
                                // day_calendar3. Any other non-zero value hides the panel, and so
                                // does 0.
                                if (anime_info["day_of_week"].ToString() != "0")
                                {
                                    raspDayPanel.Visibility = ViewStates.Visible;
                                    day_calendar1.Text = anime_info["days"][0].ToString();
                                    day_calendar2.Text = anime_info["days"][1].ToString();
                                    day_calendar3.Text = anime_info["days"][2].ToString();
                                    day_calendar4.Text = anime_info["days"][3].ToString();
                                    day_calendar5.Text = anime_info["days"][4].ToString();
                                    day_calendar6.Text = anime_info["days"][5].ToString();
                                    day_calendar7.Text = anime_info["days"][6].ToString();
                                    switch (anime_info["day_of_week"].ToString())
                                    {
                                        case "1":
                                            day1.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            day_calendar1.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            break;
                                        case "2":
                                            day2.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            day_calendar2.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            break;
                                        case "3":
                                            day3.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            day_calendar3.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            break;
                                        case "4":
                                            day4.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            day_calendar4.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            break;
                                        case "5":
                                            day5.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            day_calendar5.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            break;
                                        case "6":
                                            day6.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            day_calendar6.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            break;
                                        case "7":
                                            day7.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            day_calendar7.SetTextColor(Resources.GetColor(Resource.Color.colorbtn));
                                            break;
                                        default:
                                            raspDayPanel.Visibility = ViewStates.Gone;
                                            break;
                                    }
                                }
                                else
                                {
                                    raspDayPanel.Visibility = ViewStates.Gone;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                YandexMetrica.ReportError("Anime Info Loader", ex.Message);
            }
        }
        /// <summary>
        /// Checks connectivity and a stored token, then adds or removes the favourite depending on
        /// is_favorite. The reply alone sets the new state: "YES" leaves the title at NO with the
        /// light tint, and any other reply marks it YES with the dark tint, whichever action was
        /// sent.
        /// </summary>
        async void Fav_btn_Click(object sender, EventArgs e)
        {
            string request_link = "";
            string api_response = "";

            if (!api.IsOnline())
            {
                Toast.MakeText(Application.Context, Resources.GetString(Resource.String.no_internet), ToastLength.Short).Show();
                return;
            }

            if (_settings.GetString("registred_token", "") != "")
            {
                if (is_favorite == "NO")
                {
                    request_link = ".php?module=user&action=add_favorite&token=" + _settings.GetString("registred_token", "") + "&anime_id=" + anime_id;
                }
                else
                {
                    request_link = ".php?module=user&action=delete_favorite&token=" + _settings.GetString("registred_token", "") + "&anime_id=" + anime_id;
                }
                api_response = await api.GetAsync(api.GetApiDomain() + request_link);
                if (api_response == "YES")
                {
                    fav_btn.BackgroundTintList = Resources.GetColorStateList(Resource.Color.colorbtn);
                    is_favorite = "NO";
                }
                else
                {
                    fav_btn.BackgroundTintList = Resources.GetColorStateList(Resource.Color.colorbtn_dark);
                    is_favorite = "YES";
                }
            }
            else
            {
                Toast.MakeText(Application.Context, "Необходима авторизация!", ToastLength.Short).Show();
            }
        }
        /// <summary>
        /// Called from the timer thread; RunOnUiThread moves the view update onto the UI thread. If
        /// Activity is gone, the call throws and the countdown stops for good.
        /// </summary>
        private void UpdateView()
        {
            try
            {
                Activity.RunOnUiThread(() => update_timer());
            }
            catch (Exception ex)
            {
                istimerstop = true;
                timer.Stop();
            }
        }
        /// <summary>
        /// Subtracts the current Unix time from timer_data and formats the difference as a
        /// TimeSpan. Whole seconds give no fraction, so a dot appears only when there is a day
        /// part. For example, 90061 seconds becomes 1.01:01:01; Day_sklon receives "1", and the dot
        /// is replaced by its result with spaces around it. Under one day, text such as 05:00:00 is
        /// shown unchanged. A parse failure stops the countdown.
        /// </summary>
        private void update_timer()
        {
            try
            {
                dt = TimeSpan.FromSeconds(Int32.Parse(timer_data) - ToUnix(DateTime.Now)).ToString();
                if (dt.Split(".").Count() > 1)
                {
                        TextTimer.Text = dt.Replace(".", " " + api.Day_sklon(dt.Split(".")[0]) + " ");
                }
                else
                {
                    TextTimer.Text = dt;
                }
            }
            catch(Exception ex)
            {
                istimerstop = true;
                timer.Stop();
            }
        }
        /// <summary>
        /// Converts local times to UTC, then counts seconds since the Unix epoch. Convert.ToInt32
        /// rounds to the nearest second and throws OverflowException outside the Int32 range;
        /// update_timer catches that and stops.
        /// </summary>
        public int ToUnix(DateTime dt)
        {
            if (dt.Kind == DateTimeKind.Local) dt = dt.ToUniversalTime();
            return Convert.ToInt32((dt - Epoch).TotalSeconds);
        }
        /// <summary>
        /// Builds a new UTC epoch value on every read.
        /// </summary>
        public DateTime Epoch
        {
            get { return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc); }
        }
        /// <summary>
        /// Opens the tapped similar title in a new AnimeInfoFragment. AnimeJson, anime_id and
        /// anime_title are set after the await but before Replace, because the new fragment parses
        /// AnimeJson as soon as its view is created. CommitAllowingStateLoss lets the commit go
        /// through even if state was saved during the await.
        /// </summary>
        async void OnItemClick(object sender, int position)
        {
            if (!api.IsOnline())
            {
                Toast.MakeText(Application.Context, Resources.GetString(Resource.String.no_internet), ToastLength.Short).Show();
                return;
            }
            MainActivity.main_fragment = "";
            FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
            AnimeInfoFragment animeInfoFragment = new AnimeInfoFragment();

            // The entry is named after the similar title's id; Btn_back_Click on the new page pops
            // it to return here.
            fragmentTx.AddToBackStack("rasp_" + Anime[position].id);
            animeInfoFragment.AnimeJson = await api.LoadAnimeData(Anime[position].id);
            animeInfoFragment.anime_id = Anime[position].id;
            animeInfoFragment.anime_title = Anime[position].title;

            fragmentTx.Replace(Resource.Id.frameLayout, animeInfoFragment);
            fragmentTx.CommitAllowingStateLoss();
            YandexMetrica.ReportEvent(Anime[position].title);
        }
        /// <summary>
        /// Fetches the episode list, adding the stored token to the path when there is one. It
        /// passes the result to AnimeEpisodes through static members, then replaces this fragment.
        /// Those statics are shared, so each Play overwrites the values from the previous one.
        /// </summary>
        async void Btn_Play_Click(object sender, EventArgs e)
        {
            if (!api.IsOnline())
            {
                Toast.MakeText(Application.Context, Resources.GetString(Resource.String.no_internet), ToastLength.Short).Show();
                return;
            }
            MainActivity.main_fragment = "";
            FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
            AnimeEpisodes animeEpisodes = new AnimeEpisodes();
            string jsonString;
            if (_settings.GetString("registred_token", "") == "")
            {
                jsonString = await api.GetAsync(api.GetApiDomain() + "/episodes/" + anime_id);
            }
            else
            {
                jsonString = await api.GetAsync(api.GetApiDomain() + "/episodes/" + anime_id + "/" + _settings.GetString("registred_token", ""));
            }
            YandexMetrica.ReportEvent(RusTitle.Text);
            fragmentTx.AddToBackStack("episodes_" + anime_id);
            AnimeEpisodes.anime_id = anime_id;
            // RusTitle holds the combined Russian and English title built in load_anime_info, not
            // the anime_title field.
            AnimeEpisodes.anime_title = RusTitle.Text;
            AnimeEpisodes.jsonString = jsonString;
            fragmentTx.Replace(Resource.Id.frameLayout, animeEpisodes);
            fragmentTx.CommitAllowingStateLoss();
        }
     
    }
}
