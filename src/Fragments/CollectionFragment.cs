/*
 * Shows a paged, filterable grid of anime items and opens a details screen when one is tapped. The
 * filter values are static fields. The type, genre and year pickers share one dialog: each picker
 * swaps in its own list adapter, and tapped_filter records which picker opened it. SetupFilter
 * brings the three labels in line with the filter values, empties the loader's list and requests
 * page 0. KeepScrollingInfinitely then requests each following page as the user nears the end of
 * the grid, and the static UpdateUiElements refreshes the grid through the shared static adapter.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.SwipeRefreshLayout.Widget;
using System;
using System.Net.Http;
using System.Text;
using Android.Widget;
using Newtonsoft.Json;
using Android.Content;
using static Android.Icu.Text.ListFormatter;
using Java.Lang;
using Com.Yandex.Mobile.Ads.Banner;
using Com.Yandex.Mobile.Ads.Common;

using Xamarin.Essentials;
using Android.Webkit;
using Android.Telephony;
using AndroidX.AppCompat.View.Menu;
using Org.Json;
using Android.Content.PM;
using Android.Runtime;
using Android.Content.Res;
using Square.Picasso;
using Com.Yandex.Metrica;
using Android.Text;
using CysaVel.Functions;

namespace CysaVel.Fragments
{
    public class CollectionFragment : Fragment
    {
        View view;
        public Context _context = null;
        public GridView _gridView;

        /// <summary>
        /// Guards the scroll check so that the busy test, the load request and the page increment
        /// run as one step and cannot interleave between scroll events.
        /// </summary>
        private readonly object _scrollLockObject = new object();

        AnimesLoader _AnimesLoader;
        /// <summary>
        /// Static so that UpdateUiElements can reach it without a fragment instance; it holds the
        /// adapter of the most recently created view.
        /// </summary>
        public static AnimesAdapter _AnimesAdapter;
        public ISharedPreferences _settings;
        public SwipeRefreshLayout swipeRefreshLayout;
        /// <summary>
        /// Index of the page last requested; SetupFilter and a pull-to-refresh reset it to 0.
        /// </summary>
        public int page = 0;
        CysaVel.Functions.api_class api = new CysaVel.Functions.api_class();
        /// <summary>
        /// Exclusive upper bound on the pages that scrolling may request; while it stays at its
        /// initial 0, no page after page 0 is ever requested.
        /// </summary>
        public static int max_page = 0;
        /// <summary>
        /// Filter values sent with every load request; an empty string means that field is not
        /// restricted.
        /// </summary>
        public static string filter_category = "";
        public static string filter_genre = "";
        public static string filter_year = "";
        public static string filter_query = "";
        /// <summary>
        /// Filled from the saved login token when the view is created; empty means a guest, and
        /// then the type picker offers a different list.
        /// </summary>
        public static string filter_token = "";
        /// <summary>
        /// Which picker opened the shared dialog: "years", "genre", "types", or empty when none is
        /// open, so a list click is applied to the right filter.
        /// </summary>
        public static string tapped_filter = "";
        /// <summary>
        /// Example: with 40 items loaded and 10 visible starting at item 24, 24 + 10 = 34 &gt;= 40
        /// - 6, so the next page is requested.
        /// </summary>
        private const int LoadNextItemsThreshold = 6;
        EditText _searchQuery;
        Dialog _filterDialog;
        ListView _filterList;
        TextView types_list_btn;
        TextView genres_list_btn;
        TextView years_list_btn;
        RelativeLayout _filter_types;
        RelativeLayout _filter_genre;
        RelativeLayout _filter_years;
        public static RelativeLayout _NoSearchResult;
        ArrayAdapter _FilterAdapter;
        ImageButton ClearFilterBtn;
        ImageButton FilterImg_1;
        ImageButton FilterImg_2;
        ImageButton FilterImg_3;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Preferences are loaded here because OnCreateView reads the token and the user status
            // from them.
            _settings = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
        }
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The container supplies the context used for the dialog, the adapters and the ads.
            _context = container.Context;
            view = inflater.Inflate(Resource.Layout.collection_fragment, container, false);
            Activity.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.MenuColor));
            _gridView = view.FindViewById<GridView>(Resource.Id.gv_allanime);
            Activity.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.StatusBarColor));
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swiperefresh);
            types_list_btn = view.FindViewById<TextView>(Resource.Id.types_list_btn);
            genres_list_btn = view.FindViewById<TextView>(Resource.Id.genres_list_btn);
            years_list_btn = view.FindViewById<TextView>(Resource.Id.years_list_btn);
            _searchQuery = view.FindViewById<EditText>(Resource.Id.edit_search_anime);
            _filter_types = view.FindViewById<RelativeLayout>(Resource.Id.filter_types);
            _filter_genre = view.FindViewById<RelativeLayout>(Resource.Id.filter_genre);
            _filter_years = view.FindViewById<RelativeLayout>(Resource.Id.filter_years);
            _NoSearchResult = view.FindViewById<RelativeLayout>(Resource.Id.NoSearchResult);
            ClearFilterBtn = view.FindViewById<ImageButton>(Resource.Id.ClearFilterBtn);
            FilterImg_1 = view.FindViewById<ImageButton>(Resource.Id.FilterImg_1);
            FilterImg_2 = view.FindViewById<ImageButton>(Resource.Id.FilterImg_2);
            FilterImg_3 = view.FindViewById<ImageButton>(Resource.Id.FilterImg_3);



            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
            _gridView.ItemClick += _gridView_ItemClick;
            _gridView.Scroll += KeepScrollingInfinitely;
            filter_token = _settings.GetString("registred_token", "");
            _filter_types.Click += _filter_types_Click;
            _filter_genre.Click += _filter_genre_Click;
            _filter_years.Click += _filter_years_Click;
            FilterImg_1.Click += FilterImg_1_Click;
            FilterImg_2.Click += FilterImg_2_Click;
            FilterImg_3.Click += FilterImg_3_Click;
            ClearFilterBtn.Click += ClearFilterBtn_Click;

            // A single dialog is built for each view, and all three pickers reuse it by replacing
            // the adapter of its list.
            _filterDialog = new Dialog(_context);
            _filterDialog.SetContentView(Resource.Layout.filter_layout);

            _filterDialog.Window.SetBackgroundDrawableResource(Resource.Color.StavnyaBacking);
            _filterList = _filterDialog.FindViewById<ListView>(Resource.Id.filter_list);
            _filterList.ItemClick += _filterList_ItemClick;

            // The loader must exist before SetupFilter, which clears the loader's list and starts
            // the first load through it.
            _AnimesLoader = new AnimesLoader();
            SetupFilter();

            _AnimesAdapter = new AnimesAdapter(_context, _AnimesLoader);
            _gridView.Adapter = _AnimesAdapter;
            _searchQuery.TextChanged += _searchQuery_TextChanged;
            page = 0;

            // The banner ad is set up only for the plain "user" status, which is also the default
            // when no status is saved.
            if (_settings.GetString("user_status", "user").ToUpper() == "USER")
            {
                MobileAds.Initialize(_context, 
                    new YandexInitializeListner());
                var bannerView = view.FindViewById<BannerAdView>(Resource.Id.bannerView);
                bannerView.SetAdUnitId("YOUR_AD_UNIT_ID");
                // A sticky banner sized to the full width of the display.
                bannerView.SetAdSize(AdSize.StickySize(Activity.Display.Width));
                bannerView.SetBannerAdEventListener(new YandexBannerAdEventListener(bannerView,_context));
                AdRequest adRequest = new AdRequest.Builder().Build();
                bannerView.LoadAd(adRequest);
            }
            return view;
        }

        /// <summary>
        /// Opens the same years list as _filter_years_Click, so both controls lead to the same
        /// picker.
        /// </summary>
        private void FilterImg_3_Click(object sender, EventArgs e)
        {
            tapped_filter = "years";
            _FilterAdapter = ArrayAdapter.CreateFromResource(_context, Resource.Array.Years_filter, Resource.Layout.filter_item);
            _filterList.Adapter = _FilterAdapter;
            _filterDialog.Show();
        }

        /// <summary>
        /// Opens the same genre list as _filter_genre_Click.
        /// </summary>
        private void FilterImg_2_Click(object sender, EventArgs e)
        {
            tapped_filter = "genre";
            _FilterAdapter = ArrayAdapter.CreateFromResource(_context, Resource.Array.Genre_filter, Resource.Layout.filter_item);
            _filterList.Adapter = _FilterAdapter;
            _filterDialog.Show();
        }

        /// <summary>
        /// Same behaviour as _filter_types_Click: guests, who have an empty token, get the category
        /// list without a token, and logged-in users get the full one.
        /// </summary>
        private void FilterImg_1_Click(object sender, EventArgs e)
        {
            tapped_filter = "types";
            if (filter_token == "")
            {
                _FilterAdapter = ArrayAdapter.CreateFromResource(_context, Resource.Array.Category_filter_no_token, Resource.Layout.filter_item);
            }
            else
            {
                _FilterAdapter = ArrayAdapter.CreateFromResource(_context, Resource.Array.Category_filter, Resource.Layout.filter_item);
            }
            _filterList.Adapter = _FilterAdapter;
            _filterDialog.Show();
        }
        /// <summary>
        /// Clears every filter and the search text, restores the default labels, then reloads page
        /// 0. Setting the search text to empty raises TextChanged with length 0, which only clears
        /// filter_query again.
        /// </summary>
        private void ClearFilterBtn_Click(object sender, EventArgs e)
        {
            ResetFilter();
            _filter_years.Visibility = ViewStates.Visible;
            tapped_filter = "";
            types_list_btn.Text = Resources.GetString(Resource.String.catalog_all_types);
            genres_list_btn.Text = Resources.GetString(Resource.String.catalog_all_genres);
            years_list_btn.Text = Resources.GetString(Resource.String.catalog_all_years);
            filter_query = "";
            _searchQuery.Text = "";
            SetupFilter();
        }

        /// <summary>
        /// Turns the picked entry into a filter value. The "all years" and "all genres" entries map
        /// to empty, and the entry text itself becomes the genre or year. For types, only two
        /// entries map to "ongoing" and "favorites", and every other entry means no category.
        /// Picking any filter drops the search text before the reload.
        /// </summary>
        private void _filterList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            string nameValue = _filterList.GetItemAtPosition(e.Position).ToString();
            switch (tapped_filter)
            {
                case "years":
                    if (nameValue == "Все года")
                    {
                        filter_year = "";
                    }
                    else
                    {
                        filter_year = nameValue;
                    }
                    years_list_btn.Text = nameValue;
                    break;
                case "genre":
                    if (nameValue == "Все жанры")
                    {
                        filter_genre = "";
                    }
                    else
                    {
                        filter_genre = nameValue;
                    }
                    genres_list_btn.Text = nameValue;
                    break;
                case "types":
                    if (nameValue == "Онгоинги")
                    {
                        filter_category = "ongoing";
                    }
                    else if (nameValue == "Избранное")
                    {
                        filter_category = "favorites";
                    }
                    else
                    {
                        filter_category = "";
                    }
                    types_list_btn.Text = nameValue;
                    break;
            }
            filter_query = "";
            _searchQuery.Text = "";
            SetupFilter();
            // Cleared after the reload so that a later list click outside a picker session matches
            // no case.
            tapped_filter = "";
            _filterDialog.Dismiss();
        }

        private void _filter_years_Click(object sender, EventArgs e)
        {
            tapped_filter = "years";
            _FilterAdapter = ArrayAdapter.CreateFromResource(_context, Resource.Array.Years_filter, Resource.Layout.filter_item);
            _filterList.Adapter = _FilterAdapter;
            _filterDialog.Show();
        }
        private void _filter_genre_Click(object sender, EventArgs e)
        {
            tapped_filter = "genre";
            _FilterAdapter = ArrayAdapter.CreateFromResource(_context, Resource.Array.Genre_filter, Resource.Layout.filter_item);
            _filterList.Adapter = _FilterAdapter;
            _filterDialog.Show();
        }
        private void _filter_types_Click(object sender, EventArgs e)
        {
            tapped_filter = "types";
            if (filter_token == "")
            {
                _FilterAdapter = ArrayAdapter.CreateFromResource(_context, Resource.Array.Category_filter_no_token, Resource.Layout.filter_item);
            }
            else
            {
                _FilterAdapter = ArrayAdapter.CreateFromResource(_context, Resource.Array.Category_filter, Resource.Layout.filter_item);
            }
            _filterList.Adapter = _FilterAdapter;
            _filterDialog.Show();
        }

        /// <summary>
        /// A search starts only at 4 or more characters. It then drops every other filter and
        /// reloads on each further keystroke. At 1 to 3 characters the previous filter_query is
        /// kept; emptying the box clears it but does not reload.
        /// </summary>
        private void _searchQuery_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if(_searchQuery.Text.Length > 3)
            {
                ResetFilter();
                _filter_years.Visibility = ViewStates.Visible;
                tapped_filter = "";
                types_list_btn.Text = Resources.GetString(Resource.String.catalog_all_types);
                genres_list_btn.Text = Resources.GetString(Resource.String.catalog_all_genres);
                years_list_btn.Text = Resources.GetString(Resource.String.catalog_all_years);
                filter_query = _searchQuery.Text;
                SetupFilter();
            }
            else if (_searchQuery.Text.Length == 0)
            {
                filter_query = "";
            }
        }

        /// <summary>
        /// The "ongoing" category hides the year picker and "favorites" shows it. Any other
        /// non-empty category leaves the visibility and the type label as they were.
        /// </summary>
        public void SetupFilter()
        {
            if (filter_category != "")
            {
                if (filter_category == "ongoing")
                {
                    _filter_years.Visibility = ViewStates.Gone;
                    types_list_btn.Text = Resources.GetString(Resource.String.catalog_ongoings);
                }
                else if (filter_category == "favorites")
                {
                    _filter_years.Visibility = ViewStates.Visible;
                    types_list_btn.Text = Resources.GetString(Resource.String.catalog_favorites);
                }
            }
            else
            {
                _filter_years.Visibility = ViewStates.Visible;
                types_list_btn.Text = Resources.GetString(Resource.String.catalog_all_types);
            }


            if (filter_genre != "")
            {
                genres_list_btn.Text = filter_genre;
            }
            else
            {
                genres_list_btn.Text = Resources.GetString(Resource.String.catalog_all_genres);
            }
            if (filter_year != "")
            {
                years_list_btn.Text = filter_year;
            }
            else
            {
                years_list_btn.Text = Resources.GetString(Resource.String.catalog_all_years);
            }

            // The list is emptied before page 0 is requested, so items from the previous filter do
            // not stay mixed with the new results.
            _AnimesLoader.Anime.Clear();
            page = 0;
            _AnimesLoader.LoadMoreAnimeItems(0,filter_category,filter_genre,filter_year,filter_query,filter_token);
        }

        /// <summary>
        /// Resets only the four filter values; callers update the labels, tapped_filter and the
        /// search box themselves.
        /// </summary>
        public static void ResetFilter()
        {
            filter_category = "";
            filter_year = "";
            filter_query = "";
            filter_genre = "";
        }

        /// <summary>
        /// Loads the next page when the visible window reaches within LoadNextItemsThreshold items
        /// of the end, the loader can load more and is idle, and the next page is below max_page.
        /// </summary>
        void KeepScrollingInfinitely(object sender, AbsListView.ScrollEventArgs args)
        {
            // Check if we need to load next portion of items.
            lock (_scrollLockObject)
            {
                int nextpage = page + 1;
                var loadNext = args.FirstVisibleItem + args.VisibleItemCount >= args.TotalItemCount - LoadNextItemsThreshold;
                if (loadNext && _AnimesLoader.CanLoadMoreItems && !_AnimesLoader.IsBusy && nextpage < max_page)
                {
                    // Marked busy before the request, so the scroll events that follow do not
                    // request the same page again while it loads.
                    _AnimesLoader.IsBusy = true;
                    _AnimesLoader.LoadMoreAnimeItems(nextpage,filter_category,filter_genre,filter_year,filter_query,filter_token);
                    // The page counter advances as soon as the request is made, not when the data
                    // arrives.
                    page = nextpage;
                }
            }
        }
        public static void UpdateUiElements()
        {
            _AnimesAdapter.NotifyDataSetChanged();
        }
        /// <summary>
        /// When offline, the spinner is stopped and a toast is shown. When online, the list is
        /// cleared and reloaded from page 0 with the current filters, and the spinner stops right
        /// away without waiting for the data.
        /// </summary>
        private void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            if (!api.IsOnline())
            {
                swipeRefreshLayout.Refreshing = false;
                Toast.MakeText(Application.Context, Resources.GetString(Resource.String.no_internet), ToastLength.Short).Show();
            }
            else
            {

                _AnimesLoader.Anime.Clear();
                page = 0;
                SetupFilter();
                swipeRefreshLayout.Refreshing = false;
            }
        }
        /// <summary>
        /// Async void event handler. It reports the tapped title as an analytics event and waits
        /// for the item's data before committing the details fragment. That fragment is added on
        /// top of frameLayout under a back-stack name made from the id. CommitAllowingStateLoss
        /// avoids the exception a plain Commit throws if the await finishes after the activity has
        /// saved its state.
        /// </summary>
        private async void _gridView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (api.IsOnline())
            {
                YandexMetrica.ReportEvent(_AnimesLoader.Anime[e.Position].title);
                AnimePopular anime = _AnimesLoader.Anime[e.Position];
                FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                AnimeInfoFragment animeInfoFragment = new AnimeInfoFragment();
                animeInfoFragment.AnimeJson = await api.LoadAnimeData(anime.id);
                animeInfoFragment.anime_id = anime.id;
                animeInfoFragment.anime_title = anime.title;
                fragmentTx.AddToBackStack("popular_" + anime.id);
                fragmentTx.Add(Resource.Id.frameLayout, animeInfoFragment);
                fragmentTx.CommitAllowingStateLoss();
            }
            else
            {
                Toast.MakeText(Application.Context, Resources.GetString(Resource.String.no_internet), ToastLength.Short).Show();
            }
        }
    }
}
