/*
 * Shows a seven-day schedule from JSON that is read from a file cache, or downloaded from the API
 * on pull-to-refresh. loadrasp parses that JSON into seven lists, one for each day key "1" to "7",
 * and each list is bound to its own RecyclerView through a ScheduleAdapter. The day lists are
 * created once with the fragment and handed to the adapters by reference, so every reload clears
 * and refills them in place and then notifies the adapters. OnCreate must run before OnCreateView,
 * because loadrasp parses the jsonString that OnCreate read from the cache. All adapters must
 * exist before loadrasp runs, because it notifies them. Tapping an entry while online fetches that
 * title's data and puts an AnimeInfoFragment in place on the back stack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Net;
using Google.Android.Material.Button;
using Android.Content;
using Android.Preferences;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CysaVel.Functions;
using Android.Content.Res;
using AndroidX.RecyclerView.Widget;
using CysaVel.Classes;
using AndroidX.SwipeRefreshLayout.Widget;
using Com.Yandex.Metrica;

namespace CysaVel.Fragments
{
    public class ScheduleFragment : Fragment
    {

        /// <summary>
        /// Raw schedule JSON that loadrasp parses. OnCreate sets it from the cache. A refresh
        /// overwrites it, first with the download and then again from the cache.
        /// </summary>
        private string jsonString = "";
        /// <summary>
        /// The cache entry under the key "Schedule" is the saved copy of the schedule. api supplies
        /// the connectivity check, the domain and the HTTP calls used below.
        /// </summary>
        private FileCache _cache = new FileCache();
        private api_class api = new api_class();
        /// <summary>
        /// Day1 to Day7 are the lists handed to the adapters in OnCreateView. They are never
        /// reassigned, only cleared and refilled, so each adapter keeps reading the same instance.
        /// The position e in a click handler indexes the matching list.
        /// </summary>
        List<ScheduleCollection> Day1 = new List<ScheduleCollection>();
        List<ScheduleCollection> Day2 = new List<ScheduleCollection>();
        List<ScheduleCollection> Day3 = new List<ScheduleCollection>();
        List<ScheduleCollection> Day4 = new List<ScheduleCollection>();
        List<ScheduleCollection> Day5 = new List<ScheduleCollection>();
        List<ScheduleCollection> Day6 = new List<ScheduleCollection>();
        List<ScheduleCollection> Day7 = new List<ScheduleCollection>();

        /// <summary>
        /// UTC calendar date taken when the fragment object is constructed, not when a refresh
        /// runs. A fragment that lives past midnight UTC still records the earlier day as the last
        /// update.
        /// </summary>
        DateTime dateTime = DateTime.UtcNow.Date;
        
        /// <summary>
        /// Set from the container in OnCreateView and used to build the layout managers.
        /// </summary>
        public Context _context;
        Android.Views.View view;

        /// <summary>
        /// Per-day views. The data block and the label are tinted when the JSON marks that day as
        /// today. The panel is hidden when the day's list comes back empty.
        /// </summary>
        private RelativeLayout day1_data;
        private RelativeLayout day2_data;
        private RelativeLayout day3_data;
        private RelativeLayout day4_data;
        private RelativeLayout day5_data;
        private RelativeLayout day6_data;
        private RelativeLayout day7_data;
        private RelativeLayout day1_panel;
        private RelativeLayout day2_panel;
        private RelativeLayout day3_panel;
        private RelativeLayout day4_panel;
        private RelativeLayout day5_panel;
        private RelativeLayout day6_panel;
        private RelativeLayout day7_panel;
        
        private TextView day1_label;
        private TextView day2_label;
        private TextView day3_label;
        private TextView day4_label;
        private TextView day5_label;
        private TextView day6_label;
        private TextView day7_label;

        /// <summary>
        /// Recyclers, layout managers and adapters are paired one per day by number. Each adapter
        /// wraps the Day list with the same number.
        /// </summary>
        public RecyclerView _day1Recycler;
        public RecyclerView _day2Recycler;
        public RecyclerView _day3Recycler;
        public RecyclerView _day4Recycler;
        public RecyclerView _day5Recycler;
        public RecyclerView _day6Recycler;
        public RecyclerView _day7Recycler;

        RecyclerView.LayoutManager _day1LayoutManager;
        RecyclerView.LayoutManager _day2LayoutManager;
        RecyclerView.LayoutManager _day3LayoutManager;
        RecyclerView.LayoutManager _day4LayoutManager;
        RecyclerView.LayoutManager _day5LayoutManager;
        RecyclerView.LayoutManager _day6LayoutManager;
        RecyclerView.LayoutManager _day7LayoutManager;

        public ScheduleAdapter _day1Adapter;
        public ScheduleAdapter _day2Adapter;
        public ScheduleAdapter _day3Adapter;
        public ScheduleAdapter _day4Adapter;
        public ScheduleAdapter _day5Adapter;
        public ScheduleAdapter _day6Adapter;
        public ScheduleAdapter _day7Adapter;

        /// <summary>
        /// Default shared preferences. A successful refresh writes the schedule_last_update key
        /// here.
        /// </summary>
        public ISharedPreferences _settings;

        /// <summary>
        /// Its Refresh event runs SwipeRefreshLayout_Refresh, which turns the spinner off when it
        /// finishes.
        /// </summary>
        public SwipeRefreshLayout swipeRefreshLayout;
        MaterialButton btn_back;

        /// <summary>
        /// Reads the cached schedule before any view exists, so the first OnCreateView can render
        /// without waiting for the network.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Preferences come from the application context, so this does not depend on the
            // fragment's view.
            _settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);

            this.jsonString = _cache.LoadFromCache("Schedule");
        }

        /// <summary>
        /// Inflates the layout, binds the seven day sections and wires the events, then renders
        /// whatever schedule is cached.
        /// </summary>
        public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // container is dereferenced here, so this fragment expects to be placed inside a
            // parent view.
            _context = container.Context;
            view = inflater.Inflate(Resource.Layout.schedule, container, false);

            // The status bar is set to black each time this view is created.
            Activity.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.black));

            day1_data = view.FindViewById<RelativeLayout>(Resource.Id.day1_data);
            day2_data = view.FindViewById<RelativeLayout>(Resource.Id.day2_data);
            day3_data = view.FindViewById<RelativeLayout>(Resource.Id.day3_data);
            day4_data = view.FindViewById<RelativeLayout>(Resource.Id.day4_data);
            day5_data = view.FindViewById<RelativeLayout>(Resource.Id.day5_data);
            day6_data = view.FindViewById<RelativeLayout>(Resource.Id.day6_data);
            day7_data = view.FindViewById<RelativeLayout>(Resource.Id.day7_data);

            day1_panel = view.FindViewById<RelativeLayout>(Resource.Id.day1_panel);
            day2_panel = view.FindViewById<RelativeLayout>(Resource.Id.day2_panel);
            day3_panel = view.FindViewById<RelativeLayout>(Resource.Id.day3_panel);
            day4_panel = view.FindViewById<RelativeLayout>(Resource.Id.day4_panel);
            day5_panel = view.FindViewById<RelativeLayout>(Resource.Id.day5_panel);
            day6_panel = view.FindViewById<RelativeLayout>(Resource.Id.day6_panel);
            day7_panel = view.FindViewById<RelativeLayout>(Resource.Id.day7_panel);

            _day1Recycler = view.FindViewById<RecyclerView>(Resource.Id.day1_Recycler);
            _day2Recycler = view.FindViewById<RecyclerView>(Resource.Id.day2_Recycler);
            _day3Recycler = view.FindViewById<RecyclerView>(Resource.Id.day3_Recycler);
            _day4Recycler = view.FindViewById<RecyclerView>(Resource.Id.day4_Recycler);
            _day5Recycler = view.FindViewById<RecyclerView>(Resource.Id.day5_Recycler);
            _day6Recycler = view.FindViewById<RecyclerView>(Resource.Id.day6_Recycler);
            _day7Recycler = view.FindViewById<RecyclerView>(Resource.Id.day7_Recycler);

            day1_label = view.FindViewById<TextView>(Resource.Id.day1);
            day2_label = view.FindViewById<TextView>(Resource.Id.day2);
            day3_label = view.FindViewById<TextView>(Resource.Id.day3);
            day4_label = view.FindViewById<TextView>(Resource.Id.day4);
            day5_label = view.FindViewById<TextView>(Resource.Id.day5);
            day6_label = view.FindViewById<TextView>(Resource.Id.day6);
            day7_label = view.FindViewById<TextView>(Resource.Id.day7);

            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);

            btn_back = view.FindViewById<MaterialButton>(Resource.Id.btn_back);
            // Each inflate creates a new button, so the handler is attached once per view and does
            // not stack.
            btn_back.Click += Btn_back_Click;

            _day1Recycler = view.FindViewById<RecyclerView>(Resource.Id.day1_Recycler);
            // Each recycler gets its own vertical, non-reversed LinearLayoutManager, because a
            // RecyclerView layout manager can be attached to only one recycler at a time.
            _day1LayoutManager = new LinearLayoutManager(_context, LinearLayoutManager.Vertical, false);
            _day1Recycler.SetLayoutManager(_day1LayoutManager);
            _day2Recycler = view.FindViewById<RecyclerView>(Resource.Id.day2_Recycler);
            _day2LayoutManager = new LinearLayoutManager(_context, LinearLayoutManager.Vertical, false);
            _day2Recycler.SetLayoutManager(_day2LayoutManager);
            _day3Recycler = view.FindViewById<RecyclerView>(Resource.Id.day3_Recycler);
            _day3LayoutManager = new LinearLayoutManager(_context, LinearLayoutManager.Vertical, false);
            _day3Recycler.SetLayoutManager(_day3LayoutManager);
            _day4Recycler = view.FindViewById<RecyclerView>(Resource.Id.day4_Recycler);
            _day4LayoutManager = new LinearLayoutManager(_context, LinearLayoutManager.Vertical, false);
            _day4Recycler.SetLayoutManager(_day4LayoutManager);
            _day5Recycler = view.FindViewById<RecyclerView>(Resource.Id.day5_Recycler);
            _day5LayoutManager = new LinearLayoutManager(_context, LinearLayoutManager.Vertical, false);
            _day5Recycler.SetLayoutManager(_day5LayoutManager);
            _day6Recycler = view.FindViewById<RecyclerView>(Resource.Id.day6_Recycler);
            _day6LayoutManager = new LinearLayoutManager(_context, LinearLayoutManager.Vertical, false);
            _day6Recycler.SetLayoutManager(_day6LayoutManager);
            _day7Recycler = view.FindViewById<RecyclerView>(Resource.Id.day7_Recycler);
            _day7LayoutManager = new LinearLayoutManager(_context, LinearLayoutManager.Vertical, false);
            _day7Recycler.SetLayoutManager(_day7LayoutManager);

            // Adapters receive the Day lists themselves. loadrasp relies on this: it updates the
            // UI by changing the lists and then notifying.
            _day1Adapter = new ScheduleAdapter(Day1);
            _day1Recycler.SetAdapter(_day1Adapter);
            _day2Adapter = new ScheduleAdapter(Day2);
            _day2Recycler.SetAdapter(_day2Adapter);
            _day3Adapter = new ScheduleAdapter(Day3);
            _day3Recycler.SetAdapter(_day3Adapter);
            _day4Adapter = new ScheduleAdapter(Day4);
            _day4Recycler.SetAdapter(_day4Adapter);
            _day5Adapter = new ScheduleAdapter(Day5);
            _day5Recycler.SetAdapter(_day5Adapter);
            _day6Adapter = new ScheduleAdapter(Day6);
            _day6Recycler.SetAdapter(_day6Adapter);
            _day7Adapter = new ScheduleAdapter(Day7);
            _day7Recycler.SetAdapter(_day7Adapter);

            // Each day needs its own handler because the click reports only a position, and the
            // handler must know which Day list that position indexes.
            _day1Adapter.ItemClick += day1_ItemClick;
            _day2Adapter.ItemClick += day2_ItemClick;
            _day3Adapter.ItemClick += day3_ItemClick;
            _day4Adapter.ItemClick += day4_ItemClick;
            _day5Adapter.ItemClick += day5_ItemClick;
            _day6Adapter.ItemClick += day6_ItemClick;
            _day7Adapter.ItemClick += day7_ItemClick;

            // On first creation the lists are still empty. If this fragment instance creates its
            // view again, the lists still hold the previous load until loadrasp clears them.
            _day1Adapter.NotifyDataSetChanged();
            _day2Adapter.NotifyDataSetChanged();
            _day3Adapter.NotifyDataSetChanged();
            _day4Adapter.NotifyDataSetChanged();
            _day5Adapter.NotifyDataSetChanged();
            _day6Adapter.NotifyDataSetChanged();
            _day7Adapter.NotifyDataSetChanged();

            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;

            // The single & evaluates both sides, so the cache is read even when online. The toast
            // path is taken only when offline and the cache is empty. When online with an empty
            // cache, loadrasp still runs; parsing the empty jsonString then throws, the catch
            // reports it, and every list stays empty.
            if (!api.IsOnline() & _cache.LoadFromCache("Schedule").Length == 0)
            {
                Toast.MakeText(Application.Context, Resources.GetString(Helper.offline_t), ToastLength.Short).Show();
            }
            else
            {
                loadrasp();
            }

            // Hides the activity's offline layout each time this view is created, whichever branch
            // ran above.
            MainActivity.no_internet_layout.Visibility = ViewStates.Gone;

            return view;
        }
        /// <summary>
        /// Returns to home by selecting the home item on MainActivity's menu, rather than by
        /// popping the fragment back stack.
        /// </summary>
        private void Btn_back_Click(object sender, EventArgs e)
        {
            MainActivity.menu.SelectedItemId = Resource.Id.nav_home;
        }

        /// <summary>
        /// Pull-to-refresh handler. When online it downloads a fresh schedule and replaces the
        /// cache only if the reply is non-empty. It then always re-renders from the cache and stops
        /// the spinner. The try covers only the download and the cache write.
        /// </summary>
        private async void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            _settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            ISharedPreferencesEditor setedit = _settings.Edit();

            if (api.IsOnline())
            {
                try
                {
                    // The URL is the API domain followed by "/schedule". The reply replaces
                    // jsonString at once, but jsonString is reloaded from the cache after this
                    // block anyway.
                    jsonString = await api.GetAsync_NoSplash(api.GetApiDomain() + "/schedule");
                    if (jsonString != "")
                    {
                        // The old entry is removed and the date stored only when the reply is
                        // non-empty. An empty body therefore leaves the previous cache and its
                        // date untouched.
                        _cache.RemoveFromCache("Schedule");
                        // The stored format is a two-digit day, a two-digit month and a four-digit
                        // year, joined by hyphens. It comes from the UTC date taken when the
                        // fragment was constructed.
                        setedit.PutString("schedule_last_update", this.dateTime.ToString("dd-MM-yyyy"));
                        setedit.Apply();
                        _cache.SaveToCache(jsonString, "Schedule");
                    }
                }
                catch (Exception ex)
                {
                    // Failures in the download or the cache write are reported to AppMetrica with
                    // their message. Execution then continues and shows the cached copy.
                    YandexMetrica.ReportError("Schedule Refresh", ex.Message);
                }
            }
            else
            {
                // Offline: a toast using Helper.bad_commect is shown, and the existing cache is
                // still rendered below.
                Toast.MakeText(Application.Context, Resources.GetString(Helper.bad_commect), ToastLength.Short).Show();
            }

            // Rendering always reads the cache, so a failed or empty download falls back to the
            // last saved schedule.
            jsonString = _cache.LoadFromCache("Schedule");

            // Same gate as in OnCreateView: only offline with an empty cache skips rendering.
            if (!api.IsOnline() & _cache.LoadFromCache("Schedule").Length == 0)
            {
                Toast.MakeText(Application.Context, Resources.GetString(Helper.offline_t), ToastLength.Short).Show();
            }
            else
            {
                loadrasp();
            }

            // Reached after both the online and the offline branch, so the spinner is cleared even
            // when the download failed.
            swipeRefreshLayout.Refreshing = false;
        }

        /// <summary>
        /// Opens the detail screen for entry e of Day1, and offline it only shows a toast. The
        /// anime data is awaited before the transaction commits, so the screen changes only after
        /// the download returns. CommitAllowingStateLoss lets the commit proceed even if the
        /// activity saved its state during that wait.
        /// </summary>
        private async void day1_ItemClick(object sender, int e)
        {
            if (api.IsOnline())
            {
                // MainActivity.main_fragment is emptied before the detail screen replaces this
                // one.
                MainActivity.main_fragment = "";

                // The analytics event is named by the title of the tapped entry.
                YandexMetrica.ReportEvent(Day1[e].AnimeTitle);

                FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                AnimeInfoFragment animeInfoFragment = new AnimeInfoFragment();
                // The numeric id is passed as its decimal string, both to LoadAnimeData and to the
                // new fragment.
                animeInfoFragment.AnimeJson = await api.LoadAnimeData(Day1[e].anime_id.ToString());
                animeInfoFragment.anime_id = Day1[e].anime_id.ToString();
                animeInfoFragment.anime_title = Day1[e].AnimeTitle;
                // The back-stack name is "rasp_" plus the id; for example, id 512 gives
                // "rasp_512". Pressing back reverses the replace and returns to this schedule.
                fragmentTx.AddToBackStack("rasp_" + Day1[e].anime_id.ToString());
                fragmentTx.Replace(Resource.Id.frameLayout, animeInfoFragment);
                fragmentTx.CommitAllowingStateLoss();
            }
            else
            {
                Toast.MakeText(Application.Context, Resources.GetString(Helper.offline_t), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Same flow as day1_ItemClick, with positions indexing Day2.
        /// </summary>
        private async void day2_ItemClick(object sender, int e)
        {
            if (api.IsOnline())
            {
                MainActivity.main_fragment = "";

                YandexMetrica.ReportEvent(Day2[e].AnimeTitle);

                FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                AnimeInfoFragment animeInfoFragment = new AnimeInfoFragment();
                animeInfoFragment.AnimeJson = await api.LoadAnimeData(Day2[e].anime_id.ToString());
                animeInfoFragment.anime_id = Day2[e].anime_id.ToString();
                animeInfoFragment.anime_title = Day2[e].AnimeTitle;
                fragmentTx.AddToBackStack("rasp_" + Day2[e].anime_id.ToString());
                fragmentTx.Replace(Resource.Id.frameLayout, animeInfoFragment);
                fragmentTx.CommitAllowingStateLoss();
            }
            else
            {
                Toast.MakeText(Application.Context, Resources.GetString(Helper.offline_t), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Same flow with Day3. Here the id is set before the await, which has no visible effect
        /// because the fragment is not shown until the commit.
        /// </summary>
        private async void day3_ItemClick(object sender, int e)
        {
            if (api.IsOnline())
            {
                MainActivity.main_fragment = "";

                YandexMetrica.ReportEvent(Day3[e].AnimeTitle);

                FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                AnimeInfoFragment animeInfoFragment = new AnimeInfoFragment();
                animeInfoFragment.anime_id = Day3[e].anime_id.ToString();
                animeInfoFragment.AnimeJson = await api.LoadAnimeData(Day3[e].anime_id.ToString());
                animeInfoFragment.anime_title = Day3[e].AnimeTitle;
                fragmentTx.AddToBackStack("rasp_" + Day3[e].anime_id.ToString());
                fragmentTx.Replace(Resource.Id.frameLayout, animeInfoFragment);
                fragmentTx.CommitAllowingStateLoss();
            }
            else
            {
                Toast.MakeText(Application.Context, Resources.GetString(Helper.offline_t), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Same flow with Day4, again setting the id before the await.
        /// </summary>
        private async void day4_ItemClick(object sender, int e)
        {
            if (api.IsOnline())
            {
                MainActivity.main_fragment = "";

                YandexMetrica.ReportEvent(Day4[e].AnimeTitle);

                FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                AnimeInfoFragment animeInfoFragment = new AnimeInfoFragment();
                animeInfoFragment.anime_id = Day4[e].anime_id.ToString();
                animeInfoFragment.AnimeJson = await api.LoadAnimeData(Day4[e].anime_id.ToString());
                animeInfoFragment.anime_title = Day4[e].AnimeTitle;
                fragmentTx.AddToBackStack("rasp_" + Day4[e].anime_id.ToString());
                fragmentTx.Replace(Resource.Id.frameLayout, animeInfoFragment);
                fragmentTx.CommitAllowingStateLoss();
            }
            else
            {
                Toast.MakeText(Application.Context, Resources.GetString(Helper.offline_t), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Same flow as day1_ItemClick, with positions indexing Day5.
        /// </summary>
        private async void day5_ItemClick(object sender, int e)
        {
            if (api.IsOnline())
            {
                MainActivity.main_fragment = "";

                YandexMetrica.ReportEvent(Day5[e].AnimeTitle);

                FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                AnimeInfoFragment animeInfoFragment = new AnimeInfoFragment();
                animeInfoFragment.AnimeJson = await api.LoadAnimeData(Day5[e].anime_id.ToString());
                animeInfoFragment.anime_id = Day5[e].anime_id.ToString();
                animeInfoFragment.anime_title = Day5[e].AnimeTitle;
                fragmentTx.AddToBackStack("rasp_" + Day5[e].anime_id.ToString());
                fragmentTx.Replace(Resource.Id.frameLayout, animeInfoFragment);
                fragmentTx.CommitAllowingStateLoss();
            }
            else
            {
                Toast.MakeText(Application.Context, Resources.GetString(Helper.offline_t), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Same flow with Day6, setting the id before the await.
        /// </summary>
        private async void day6_ItemClick(object sender, int e)
        {
            if (api.IsOnline())
            {
                MainActivity.main_fragment = "";

                YandexMetrica.ReportEvent(Day6[e].AnimeTitle);

                FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                AnimeInfoFragment animeInfoFragment = new AnimeInfoFragment();
                animeInfoFragment.anime_id = Day6[e].anime_id.ToString();
                animeInfoFragment.AnimeJson = await api.LoadAnimeData(Day6[e].anime_id.ToString());
                animeInfoFragment.anime_title = Day6[e].AnimeTitle;
                fragmentTx.AddToBackStack("rasp_" + Day6[e].anime_id.ToString());
                fragmentTx.Replace(Resource.Id.frameLayout, animeInfoFragment);
                fragmentTx.CommitAllowingStateLoss();
            }
            else
            {
                Toast.MakeText(Application.Context, Resources.GetString(Helper.offline_t), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Same flow with Day7, setting the id before the await.
        /// </summary>
        private async void day7_ItemClick(object sender, int e)
        {
            if (api.IsOnline())
            {
                MainActivity.main_fragment = "";

                YandexMetrica.ReportEvent(Day7[e].AnimeTitle);

                FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                AnimeInfoFragment animeInfoFragment = new AnimeInfoFragment();
                animeInfoFragment.anime_id = Day7[e].anime_id.ToString();
                animeInfoFragment.AnimeJson = await api.LoadAnimeData(Day7[e].anime_id.ToString());
                animeInfoFragment.anime_title = Day7[e].AnimeTitle;
                fragmentTx.AddToBackStack("rasp_" + Day7[e].anime_id.ToString());
                fragmentTx.Replace(Resource.Id.frameLayout, animeInfoFragment);
                fragmentTx.CommitAllowingStateLoss();
            }
            else
            {
                Toast.MakeText(Application.Context, Resources.GetString(Helper.offline_t), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Rebuilds all seven day lists from jsonString. Top-level keys "1" to "7" fill the
        /// matching Day list and panel. An "information" key says which day is today, and any other
        /// key is ignored. Any exception, from parsing to a missing field, is caught and reported,
        /// and the load stops where it failed.
        /// </summary>
        private void loadrasp()
        {
            try
            {
                // Clearing and notifying first keeps each adapter's count in step with its list.
                // It also leaves every section empty if parsing fails below.
                Day1.Clear();
                Day2.Clear();
                Day3.Clear();
                Day4.Clear();
                Day5.Clear();
                Day6.Clear();
                Day7.Clear();
                _day1Adapter.NotifyDataSetChanged();
                _day2Adapter.NotifyDataSetChanged();
                _day3Adapter.NotifyDataSetChanged();
                _day4Adapter.NotifyDataSetChanged();
                _day5Adapter.NotifyDataSetChanged();
                _day6Adapter.NotifyDataSetChanged();
                _day7Adapter.NotifyDataSetChanged();

                // JObject.Parse needs a JSON object at the top level. An empty or non-object
                // string throws here, before any list is filled.
                JObject jsonObject = JObject.Parse(jsonString);

                List<JToken> properties = jsonObject.Children().ToList();

                // Properties are handled in document order, and each one passes through both
                // switches, so day keys and "information" may appear in any order.
                foreach (JProperty property in properties)
                {
                    property.CreateReader();

                    switch (property.Name)
                    {
                        case "1":
                            // Each element yielded must be a JSON object with title, time,
                            // anime_id and t. anime_id and t are cast to int, so a missing or
                            // non-numeric value throws and ends the whole load. For example, if
                            // key "3" holds a bad third entry, Day3 keeps its first two entries
                            // and keys later in the document are never read.
                            foreach (JObject obj in property.Values())
                            {
                                Day1.Add(
                                        new ScheduleCollection()
                                        {
                                            AnimeTitle = (string)obj["title"],
                                            AnimeTime = (string)obj["time"],
                                            anime_id = (int)obj["anime_id"],
                                            is_today = (int)obj["t"]
                                        }
                                    );
                            }

                            // Visibility is set only for days whose key appears. An empty array
                            // under "1" hides day1_panel, while a missing "1" leaves the panel as
                            // it was.
                            if (Day1.Count == 0) day1_panel.Visibility = ViewStates.Gone;
                            else day1_panel.Visibility = ViewStates.Visible; 

                            // Notified after all entries are added. If an entry throws partway,
                            // this call is skipped, and the adapter is not told about the entries
                            // already added.
                            _day1Adapter.NotifyDataSetChanged();
                            break;
                        // Cases "2" to "7" repeat case "1", each with its own list, panel and
                        // adapter.
                        case "2":
                            foreach (JObject obj in property.Values())
                            {
                                Day2.Add(
                                        new ScheduleCollection()
                                        {
                                            AnimeTitle = (string)obj["title"],
                                            AnimeTime = (string)obj["time"],
                                            anime_id = (int)obj["anime_id"],
                                            is_today = (int)obj["t"]
                                        }
                                    );
                            }

                            if (Day2.Count == 0) day2_panel.Visibility = ViewStates.Gone;
                            else day2_panel.Visibility = ViewStates.Visible;

                            _day2Adapter.NotifyDataSetChanged();
                            break;
                        case "3":
                            foreach (JObject obj in property.Values())
                            {
                                Day3.Add(
                                        new ScheduleCollection()
                                        {
                                            AnimeTitle = (string)obj["title"],
                                            AnimeTime = (string)obj["time"],
                                            anime_id = (int)obj["anime_id"],
                                            is_today = (int)obj["t"]
                                        }
                                    );
                            }

                            if (Day3.Count == 0) day3_panel.Visibility = ViewStates.Gone;
                            else day3_panel.Visibility = ViewStates.Visible;

                            _day3Adapter.NotifyDataSetChanged();
                            break;
                        case "4":
                            foreach (JObject obj in property.Values())
                            {
                                Day4.Add(
                                        new ScheduleCollection()
                                        {
                                            AnimeTitle = (string)obj["title"],
                                            AnimeTime = (string)obj["time"],
                                            anime_id = (int)obj["anime_id"],
                                            is_today = (int)obj["t"]
                                        }
                                    );
                            }

                            if (Day4.Count == 0) day4_panel.Visibility = ViewStates.Gone;
                            else day4_panel.Visibility = ViewStates.Visible;

                            _day4Adapter.NotifyDataSetChanged();
                            break;
                        case "5":
                            foreach (JObject obj in property.Values())
                            {
                                Day5.Add(
                                        new ScheduleCollection()
                                        {
                                            AnimeTitle = (string)obj["title"],
                                            AnimeTime = (string)obj["time"],
                                            anime_id = (int)obj["anime_id"],
                                            is_today = (int)obj["t"]
                                        }
                                    );
                            }

                            if (Day5.Count == 0) day5_panel.Visibility = ViewStates.Gone;
                            else day5_panel.Visibility = ViewStates.Visible;

                            _day5Adapter.NotifyDataSetChanged();
                            break;
                        case "6":
                            foreach (JObject obj in property.Values())
                            {
                                Day6.Add(
                                        new ScheduleCollection()
                                        {
                                            AnimeTitle = (string)obj["title"],
                                            AnimeTime = (string)obj["time"],
                                            anime_id = (int)obj["anime_id"],
                                            is_today = (int)obj["t"]
                                        }
                                    );
                            }

                            if (Day6.Count == 0) day6_panel.Visibility = ViewStates.Gone;
                            else day6_panel.Visibility = ViewStates.Visible;

                            _day6Adapter.NotifyDataSetChanged();
                            break;
                        case "7":
                            foreach (JObject obj in property.Values())
                            {
                                Day7.Add(
                                        new ScheduleCollection()
                                        {
                                            AnimeTitle = (string)obj["title"],
                                            AnimeTime = (string)obj["time"],
                                            anime_id = (int)obj["anime_id"],
                                            is_today = (int)obj["t"]
                                        }
                                    );
                            }

                            if (Day7.Count == 0) day7_panel.Visibility = ViewStates.Gone;
                            else day7_panel.Visibility = ViewStates.Visible;

                            _day7Adapter.NotifyDataSetChanged();
                            break;
                    }

                    switch (property.Name)
                    {
                        // Each object under "information" names today's day in its "today" field.
                        // For example, "3" tints day3_data's background and day3_label's text with
                        // the RH color. A value outside "1" to "7" hits the default case and
                        // changes nothing.
                        case "information":
                            foreach (JObject obj in property.Values())
                            {
                                switch ((string)obj["today"])
                                {
                                    case "1":
                                        // Nothing in this method removes a tint, so a day tinted
                                        // by an earlier load in this view stays tinted.
                                        day1_data.BackgroundTintList = Resources.GetColorStateList(Resource.Color.RH);
                                        day1_label.SetTextColor(Resources.GetColorStateList(Resource.Color.RH));
                                        break;
                                    case "2":
                                        day2_data.BackgroundTintList = Resources.GetColorStateList(Resource.Color.RH);
                                        day2_label.SetTextColor(Resources.GetColorStateList(Resource.Color.RH));
                                        break;
                                    case "3":
                                        day3_data.BackgroundTintList = Resources.GetColorStateList(Resource.Color.RH);
                                        day3_label.SetTextColor(Resources.GetColorStateList(Resource.Color.RH));
                                        break;
                                    case "4":
                                        day4_data.BackgroundTintList = Resources.GetColorStateList(Resource.Color.RH);
                                        day4_label.SetTextColor(Resources.GetColorStateList(Resource.Color.RH));
                                        break;
                                    case "5":
                                        day5_data.BackgroundTintList = Resources.GetColorStateList(Resource.Color.RH);
                                        day5_label.SetTextColor(Resources.GetColorStateList(Resource.Color.RH));
                                        break;
                                    case "6":
                                        day6_data.BackgroundTintList = Resources.GetColorStateList(Resource.Color.RH);
                                        day6_label.SetTextColor(Resources.GetColorStateList(Resource.Color.RH));
                                        break;
                                    case "7":
                                        day7_data.BackgroundTintList = Resources.GetColorStateList(Resource.Color.RH);
                                        day7_label.SetTextColor(Resources.GetColorStateList(Resource.Color.RH));
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is reported. The lists keep whatever was added before the
                // failure.
                YandexMetrica.ReportError("Schedule Data Loader", ex.Message);
            }
        }
    }


}
