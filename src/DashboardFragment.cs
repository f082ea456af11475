/*
 * Shows the app's home dashboard: category tabs of anime lists, a horizontal strip for today, a
 * profile header and an optional banner ad. OnCreate reads the last dashboard JSON from the file
 * cache into jsonString. OnCreateView wires the views and calls LoadData, unless there is no
 * usable cache and no connection. A swipe refresh downloads fresh JSON, overwrites the cache and
 * calls LoadData again. LoadData refills five shared lists that back the adapters, and the
 * clicked_btn field links the selected tab to item clicks, the "show all" button and the
 * description line-count layout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using CysaVel.Functions;
using Google.Android.Material.Card;
using Google.Android.Material.Chip;
using Google.Android.Material.ImageView;
using Google.Android.Material.Navigation;
using Com.Yandex.Mobile.Ads.Banner;
using Com.Yandex.Mobile.Ads.Common;
using Com.Yandex.Metrica;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Square.Picasso;
using Android.Content.PM;
using Com.Google.Android.Exoplayer2;

namespace CysaVel
{
    /// <summary>
    /// A legacy Android.App.Fragment that is placed in MainActivity's frameLayout container. From
    /// there it swaps itself for other fragments, or switches the bottom menu through
    /// MainActivity.menu.
    /// </summary>
    public class DashboardFragment : Android.App.Fragment
    {
        /// <summary>
        /// The four category tab buttons, plus the profile header and top block. The scroll handler
        /// reads the heights of the last two to choose the status bar colour.
        /// </summary>
        public RelativeLayout _btn_anime_updates, _btn_anime_anonces, _btn_anime_ongoings, _btn_anime_favorites, _profile_btn1, _dash_top_layout;
        /// <summary>
        /// The labels of the tab buttons are recoloured by SetDashboardTab. The header texts change
        /// between guest and logged-in state, and _fav_count_text shows the favourites badge number
        /// taken from the JSON.
        /// </summary>
        public TextView _btn_anime_updates_text, _btn_anime_anonces_text, _btn_anime_ongoings_text, _btn_anime_favorites_text, _today_text_rasp, _Guest_text, _auth_text, _show_all_btn, _today_text, _fav_count_text;
        public ImageView _icon_updates, _icon_anonces, _icon_ongoing, _icon_favorites;
        /// <summary>
        /// poster_link is the URL prefix that LoadData puts in front of every poster path.
        /// jsonString is the raw dashboard JSON shared by OnCreate, the refresh handler and
        /// LoadData. is_nextday is filled from the "information" section.
        /// </summary>
        string poster_link = "", jsonString = "", is_nextday = "false";
        public ISharedPreferences _settings;
        ImageButton _bookmark_btn;
        ImageView _btn_logout;
        public AutoCompleteTextView _AutoCompleteTextView;
        /// <summary>
        /// Used for the connectivity checks, the dashboard and anime-data requests, and the API
        /// domain prefix.
        /// </summary>
        api_class api = new api_class();
        /// <summary>
        /// Holds the key of the selected tab: "last_updated", "anonces", "ongoings" or "favorites".
        /// The item click handler uses it to pick which list an index belongs to. The "show all"
        /// handler uses it to pick a collection filter, and the anime layout handler uses it to
        /// pick the description line rule.
        /// </summary>
        string clicked_btn = "last_updated";
        /// <summary>
        /// Each of these list objects is handed to one adapter in OnCreateView. LoadData clears and
        /// refills the same objects and then notifies the matching adapter, so the lists must not
        /// be reassigned.
        /// </summary>
        List<AnimePopular> LastUpdates = new List<AnimePopular>();
        List<AnimePopular> Anonces = new List<AnimePopular>();
        List<AnimePopular> Ongoings = new List<AnimePopular>();
        List<AnimePopular> Favorites = new List<AnimePopular>();
        List<AnimeToday> Today = new List<AnimeToday>();
        public SwipeRefreshLayout swipeRefreshLayout;
        private NestedScrollView _pageScroller;
        public RecyclerView _AnimeRecycler, _TodayRecycler;
        private RecyclerView.LayoutManager _AnimeLayoutManager, _TodayLayoutManager;
        private LinearLayout _fav_count;
        public PopularAdapter _LastUpdatesAdapter, _AnoncesAdapter, _OngoingsAdapter, _FavoritesAdapter;
        public AnimesTodayAdapter _TodayAdapter;
        public Context _context;
        /// <summary>
        /// File cache keyed by name; this class only uses the "Dashboard" entry, which holds the
        /// last good dashboard JSON.
        /// </summary>
        FileCache _cache = new FileCache();
        /// <summary>
        /// Default label for the logged-in user's status. The switch in OnCreateView overwrites it
        /// only for the recognised status codes.
        /// </summary>
        string user_status_text = "Пользователь";


        private View view;

        /// <summary>
        /// Runs before the view exists. It loads the cached JSON so that OnCreateView can render
        /// something even when offline.
        /// </summary>
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            _settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);

            // Sets the shared MainActivity.ignore_history flag each time the dashboard is created.
            MainActivity.ignore_history = true;
            // Fills jsonString with the cached dashboard JSON. LoadData later parses whatever this
            // returns, so an empty cache makes that parse fail, and the failure is caught there.
            jsonString = _cache.LoadFromCache("Dashboard");
        }
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {

        }
        /// <summary>
        /// Builds the whole screen in one pass. It looks up views, creates adapters and attaches
        /// handlers, sets up the ad banner for plain users, sets the header for guest or logged-in
        /// state, and finally decides between the no-internet layout and LoadData.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Read again here because OnCreateView can run again for the same fragment instance
            // without OnCreate.
            _settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            // The inflating container's context is used for layout managers and ads, so a non-null
            // container is required.
            _context = container.Context;
            // Use this to return your custom view for this Fragment

            view = inflater.Inflate(Resource.Layout.dashboard, container, false);

            // Starts with the colour that the scroll handler uses near the top of the page.
            Activity.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.purple_700));

            _pageScroller = view.FindViewById<NestedScrollView>(Resource.Id.pageScroller);
            // Кнопки выбора одной из категорий аниме (обновления,анонсы,онгоинги,избранное)
            _btn_anime_updates = view.FindViewById<RelativeLayout>(Resource.Id.btn_anime_updates);
            _btn_anime_anonces = view.FindViewById<RelativeLayout>(Resource.Id.btn_anime_anonces);
            _btn_anime_ongoings = view.FindViewById<RelativeLayout>(Resource.Id.btn_anime_ongoings);
            _btn_anime_favorites = view.FindViewById<RelativeLayout>(Resource.Id.btn_anime_favorites);
            _btn_anime_updates_text = view.FindViewById<TextView>(Resource.Id.btn_anime_updates_text);
            _btn_anime_anonces_text = view.FindViewById<TextView>(Resource.Id.btn_anime_anonces_text);
            _btn_anime_ongoings_text = view.FindViewById<TextView>(Resource.Id.btn_anime_ongoings_text);
            _btn_anime_favorites_text = view.FindViewById<TextView>(Resource.Id.btn_anime_favorites_text);
            _fav_count_text = view.FindViewById<TextView>(Resource.Id.fav_count_text);
            _fav_count = view.FindViewById<LinearLayout>(Resource.Id.fav_count);
            // Закладки в профиле
            _today_text = view.FindViewById<TextView>(Resource.Id.today_text);
            _show_all_btn = view.FindViewById<TextView>(Resource.Id.show_all_btn);
            _bookmark_btn = view.FindViewById<ImageButton>(Resource.Id.bookmark_btn);
            _btn_logout = view.FindViewById<ImageView>(Resource.Id.btn_logout);
            _profile_btn1 = view.FindViewById<RelativeLayout>(Resource.Id.profile_btn1);
            _dash_top_layout = view.FindViewById<RelativeLayout>(Resource.Id.dash_top_layout);
            _Guest_text = view.FindViewById<TextView>(Resource.Id.Guest_text);
            _auth_text = view.FindViewById<TextView>(Resource.Id.auth_text);
            _today_text_rasp = view.FindViewById<TextView>(Resource.Id.today_text_rasp);
            _icon_updates = view.FindViewById<ImageView>(Resource.Id.icon_updates);
            _icon_anonces = view.FindViewById<ImageView>(Resource.Id.icon_anonces);
            _icon_ongoing = view.FindViewById<ImageView>(Resource.Id.icon_ongoing);
            _icon_favorites = view.FindViewById<ImageView>(Resource.Id.icon_favorites);
            // Обработка кнопок выбора одной из категорий аниме (обновления,анонсы,онгоинги,избранное)
            _btn_anime_updates.Click += _btn_anime_updates_Click;
            _btn_anime_anonces.Click += _btn_anime_anonces_Click;
            _btn_anime_ongoings.Click += _btn_anime_ongoings_Click;
            _btn_anime_favorites.Click += _btn_anime_favorites_Click;
            // Обработка тапов по списку аниме
            _AnimeRecycler = view.FindViewById<RecyclerView>(Resource.Id.AnimeRecycler);
            _TodayRecycler = view.FindViewById<RecyclerView>(Resource.Id.TodayRecycler);
            // The today strip scrolls sideways and the category list scrolls vertically. Each
            // recycler gets its own manager instance because a layout manager can serve only one
            // RecyclerView.
            _TodayLayoutManager = new LinearLayoutManager(_context, LinearLayoutManager.Horizontal, false);
            _AnimeLayoutManager = new LinearLayoutManager(_context, LinearLayoutManager.Vertical, false);
            _AnimeRecycler.SetLayoutManager(_AnimeLayoutManager);
            _TodayRecycler.SetLayoutManager(_TodayLayoutManager);
            swipeRefreshLayout = view.FindViewById<SwipeRefreshLayout>(Resource.Id.swipeRefreshLayout);

            // Adapters are built once over the list fields. The category recycler gets its adapter
            // only when SetDashboardTab runs, and the today recycler gets its adapter inside
            // LoadData.
            _LastUpdatesAdapter = new PopularAdapter(LastUpdates);
            _AnoncesAdapter = new PopularAdapter(Anonces);
            _OngoingsAdapter = new PopularAdapter(Ongoings);
            _FavoritesAdapter = new PopularAdapter(Favorites);
            _TodayAdapter = new AnimesTodayAdapter(Today);
            _LastUpdatesAdapter.NotifyDataSetChanged();
            _AnoncesAdapter.NotifyDataSetChanged();
            _OngoingsAdapter.NotifyDataSetChanged();
            _OngoingsAdapter.NotifyDataSetChanged();
            // обработка тапов по аниме
            _FavoritesAdapter.ItemClick += _AnimeAdapter_ItemClick;
            _AnoncesAdapter.ItemClick += _AnimeAdapter_ItemClick;
            _OngoingsAdapter.ItemClick += _AnimeAdapter_ItemClick;
            _LastUpdatesAdapter.ItemClick += _AnimeAdapter_ItemClick;

            _TodayAdapter.ItemClick += _TodayAdapter_ItemClick;
            // Свайп экрана для обновления данных
            swipeRefreshLayout.Refresh += SwipeRefreshLayout_Refresh;
            // подгонка размеров элементов списков на главном экране
            _AnimeRecycler.LayoutChange += _AnimeRecycler_LayoutChange;
            _TodayRecycler.LayoutChange += _TodayRecycler_LayoutChange;
            _today_text_rasp.Click += _today_text_rasp_Click;
            // тап на кнопку "Войти в аккаунт"
            _profile_btn1.Click += _profile_btn1_Click;
            // изменение цвета статус бара
            _pageScroller.ScrollChange += _pageScroller_ScrollChange;
            // тап на кнопку "Избранное"
            _bookmark_btn.Click += _bookmark_btn_Click;
            // Тап на кнопку "показать все" в категориях
            _show_all_btn.Click += _show_all_btn_Click;
            // Выход из аккаунта
            _btn_logout.Click += _btn_logout_Click;
            // The key defaults to "user", so guests and accounts with no stored status also get
            // the banner. ToUpper makes the comparison ignore case, so "User" and "USER" both
            // match.
            if (_settings.GetString("user_status", "user").ToUpper() == "USER")
            {
                // The SDK is initialised before the banner is configured and loaded.
                MobileAds.Initialize(_context, new YandexInitializeListner());
                // Находим рекламную анимацию для отображения рекламы
                BannerAdView banner = view.FindViewById<BannerAdView>(Resource.Id.top_banner);
                // Добавляем блок для отображения обычных рекламных объявлений
                banner.SetAdUnitId("YOUR_AD_UNIT_ID");
                // Указываем размер рекламного объявления
                banner.SetAdSize(AdSize.StickySize(Activity.Display.Width));
                banner.SetBannerAdEventListener(new YandexBannerAdEventListener(banner, _context));
                AdRequest adRequest = new AdRequest.Builder().Build();
                banner.LoadAd(adRequest);

            }


            // An empty or missing registred_token means no one is logged in. The favourites
            // controls are hidden and the logout icon becomes a login icon, and the same button
            // then opens authorisation.
            if (_settings.GetString("registred_token", "") == "")
            {
                _bookmark_btn.Visibility = ViewStates.Gone;
                _fav_count.Visibility = ViewStates.Gone;
                _btn_logout.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.login));
                _Guest_text.Text = Resources.GetString(Resource.String.guest_text);
                _auth_text.Text = Resources.GetString(Resource.String.auth_text);
                _auth_text.Visibility = ViewStates.Visible;
            }
            else
            {
                _btn_logout.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.logout));
                _bookmark_btn.Visibility = ViewStates.Visible;
                _fav_count.Visibility = ViewStates.Visible;
                // Shows the stored login name, or an empty string if none was saved.
                _Guest_text.Text = _settings.GetString("user_login", "");
                // Maps the stored status code to a Russian label. An unlisted code matches no case
                // and keeps the default "Пользователь".
                switch (_settings.GetString("user_status", "user").ToUpper())
                {
                    case "USER":
                        user_status_text = "Пользователь";
                        break;
                    case "DONATER":
                        user_status_text = "Спонсор";
                        break;
                    case "VIP":
                        user_status_text = "VIP";
                        break;
                    case "OWNER":
                        user_status_text = "Владелец";
                        break;
                    case "DEVELOPER":
                        user_status_text = "Разработчик";
                        break;
                }
                _auth_text.Text = user_status_text;
            }
            // Если нету доступа в интернет и главная страница не загружена в кеш
            if ((_cache.CheckCacheExists("Dashboard") == false || _cache.LoadFromCache("Dashboard").Length == 0) & api.IsOnline() == false)
            {
                swipeRefreshLayout.Refreshing = false;
                MainActivity.no_internet_layout.Visibility = ViewStates.Visible;
            }
            else
            {
                // Reached when there is a cache or a connection. Without a cache, jsonString is
                // still empty, so the parse in LoadData fails and is caught, and the lists stay
                // empty until a swipe refresh fetches data.
                MainActivity.no_internet_layout.Visibility = ViewStates.Gone;
                swipeRefreshLayout.Refreshing = false;
                LoadData();
            }
            return view;
        }

        /// <summary>
        /// One button does two jobs. When logged in, it logs out by deleting the four account keys
        /// and returning the header to guest state without reloading data. When logged out, it
        /// opens the authorisation screen, which needs a connection.
        /// </summary>
        private void _btn_logout_Click(object sender, EventArgs e)
        {
            if (_settings.GetString("registred_token", "") != "")
            {
                var edit = _settings.Edit();
                edit.Remove("registred_token");
                edit.Remove("user_login");
                edit.Remove("skip_auth");
                edit.Remove("user_status");
                // Apply writes asynchronously, but the in-memory preferences already lack the
                // keys, so later GetString calls in this fragment see the logged-out state.
                edit.Apply();
                _fav_count.Visibility = ViewStates.Gone;
                _bookmark_btn.Visibility = ViewStates.Gone;
                _btn_logout.SetImageDrawable(Resources.GetDrawable(Resource.Drawable.login));
                _Guest_text.Text = Resources.GetString(Resource.String.guest_text);
                _auth_text.Text =  Resources.GetString(Resource.String.auth_text);
                _auth_text.Visibility = ViewStates.Visible;
                Toast.MakeText(Application.Context, "Вы вышли из профиля", ToastLength.Short).Show();
            }
            else
            {
                if (api.IsOnline())
                {
                    // Every navigation in this class clears MainActivity.main_fragment before
                    // changing fragments.
                    MainActivity.main_fragment = "";
                    FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                    Fragments.AutorisationFragment autorisationFragment = new Fragments.AutorisationFragment();
                    // Replace removes the dashboard from the container, unlike the profile path,
                    // which adds on top of it.
                    fragmentTx.Replace(Resource.Id.frameLayout, autorisationFragment);
                    fragmentTx.Commit();
                }
                else
                {
                    Toast.MakeText(Application.Context, Resources.GetString(Resource.String.no_internet), ToastLength.Short).Show();
                }
            }
        }

        /// <summary>
        /// Opens the full collection on the profile tab for the ongoings and favourites tabs only.
        /// It sets CollectionFragment.filter_category first so that the filter is in place before
        /// the menu selection changes the page. The last-updated and announcement tabs fall through
        /// with needselect false and do nothing, and SetDashboardTab hides the button for them.
        /// </summary>
        private void _show_all_btn_Click(object sender, EventArgs e)
        {
            bool needselect = false;
            switch(clicked_btn)
            {
                case "last_updated":
                    needselect = false;
                    break;
                case "anonces":
                    needselect = false;
                    break;
                case "ongoings":
                    // The filter is written even when the later online check fails, so it stays
                    // set for the next time the profile page opens.
                    Fragments.CollectionFragment.filter_category = "ongoing";
                    needselect = true;
                    break;
                case "favorites":
                    Fragments.CollectionFragment.filter_category = "favorites";
                    needselect = true;
                    break;
            }
            if(needselect)
            {
                if (api.IsOnline())
                {
                    // Setting SelectedItemId acts like a tap on the profile menu item.
                    MainActivity.menu.SelectedItemId = Resource.Id.nav_profile;
                }
                else
                {
                    Toast.MakeText(Application.Context, Resources.GetString(Resource.String.no_internet), ToastLength.Short).Show();
                }
            }
            
        }

        /// <summary>
        /// Shortcut to the favourites collection. Unlike "show all", it sets the filter only when
        /// online.
        /// </summary>
        private void _bookmark_btn_Click(object sender, EventArgs e)
        {
            if (api.IsOnline())
            {
                Fragments.CollectionFragment.filter_category = "favorites";
                MainActivity.menu.SelectedItemId = Resource.Id.nav_profile;
            }
            else
            {
                Toast.MakeText(Application.Context, Resources.GetString(Resource.String.no_internet), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Picks the status bar colour from the vertical scroll offset. It is purple while the
        /// offset is under the combined height of the profile header and the top block, and white
        /// beyond it. For example, with a header of 200 px and a top block of 400 px, an offset of
        /// 150 or 300 gives purple and 700 gives white.
        /// </summary>
        private void _pageScroller_ScrollChange(object sender, NestedScrollView.ScrollChangeEventArgs e)
        {
            if (e.ScrollY < _profile_btn1.Height)
            {
                Activity.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.purple_700));
            }
            else if (e.ScrollY > _profile_btn1.Height & e.ScrollY < _dash_top_layout.Height + _profile_btn1.Height)
            {
                Activity.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.purple_700));
            }
            else
            {
                Activity.Window.SetStatusBarColor(Resources.GetColor(Resource.Color.white));
            }
        }

        /// <summary>
        /// A logged-in user gets ProfileFragment added over the dashboard in the same container,
        /// with no back-stack entry. Guests are sent to authorisation, which needs a connection,
        /// and the visit is reported as the "Профиль" event.
        /// </summary>
        private void _profile_btn1_Click(object sender, EventArgs e)
        {
            if (_settings.GetString("registred_token", "") != "")
            {
                MainActivity.main_fragment = "";
                FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                Fragments.ProfileFragment profileFragment = new Fragments.ProfileFragment();
                fragmentTx.Add(Resource.Id.frameLayout, profileFragment);
                fragmentTx.Commit();
            }
            else
            {
                if (api.IsOnline())
                {
                    MainActivity.main_fragment = "";
                    FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                    Fragments.AutorisationFragment autorisationFragment = new Fragments.AutorisationFragment();
                    fragmentTx.Replace(Resource.Id.frameLayout, autorisationFragment);
                    fragmentTx.Commit();
                    YandexMetrica.ReportEvent("Профиль");
                }
                else
                {
                    Toast.MakeText(Application.Context, Resources.GetString(Resource.String.no_internet), ToastLength.Short).Show();
                }
                
            }
        }

        /// <summary>
        /// For each visible today item, sets the title width to the poster width so long titles
        /// wrap under the poster instead of widening the card. It expects a RelativeLayout with the
        /// poster as child 0 and the title as child 1. Any cast or null failure is reported to
        /// Metrica and skipped, so one odd item does not stop the loop.
        /// </summary>
        private void _TodayRecycler_LayoutChange(object sender, View.LayoutChangeEventArgs e)
        {
            for (int i = 0; i < _TodayRecycler.GetLayoutManager().ChildCount; i++)
            {
                if (_TodayRecycler.GetLayoutManager().GetChildAt(i).IsShown == true)
                {
                    try
                    {
                        // получаем данные о видимом сейчас элементе
                        RelativeLayout v = this._TodayRecycler.GetLayoutManager().GetChildAt(i) as RelativeLayout;
                        ShapeableImageView TodayPoster = v.GetChildAt(0) as ShapeableImageView;
                        TextView TodayTitle = v.GetChildAt(1) as TextView;
                        TodayTitle.SetWidth(TodayPoster.Width);
                    }
                    catch (Exception ex)
                    {
                        YandexMetrica.ReportError("_TodayRecycler_LayoutChange", ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Switches the bottom menu to the schedule page.
        /// </summary>
        private void _today_text_rasp_Click(object sender, EventArgs e)
        {
            MainActivity.menu.SelectedItemId = Resource.Id.nav_schedule;
        }

        /// <summary>
        /// The index e refers to the Today list. Both the similar-anime JSON and the anime data are
        /// awaited before the transaction is committed, so the info fragment opens already filled.
        /// </summary>
        private async void _TodayAdapter_ItemClick(object sender, int e)
        {
            if (api.IsOnline())
            {
                MainActivity.main_fragment = "";
                FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                Fragments.AnimeInfoFragment animeInfoFragment = new Fragments.AnimeInfoFragment();
                animeInfoFragment.anime_id = Today[e].id;
                animeInfoFragment.anime_title = Today[e].title;
                animeInfoFragment.SimilarJson = await api.GetAsync(api.GetApiDomain() + "/similar_anime/" + Today[e].id);
                animeInfoFragment.AnimeJson = await api.LoadAnimeData(Today[e].id);
                // The back-stack entry lets Back return to the dashboard after the replace.
                fragmentTx.AddToBackStack("rasp_" + Today[e].id);
                fragmentTx.Replace(Resource.Id.frameLayout, animeInfoFragment);
                // CommitAllowingStateLoss does not throw if the activity saved its state while the
                // awaits were running.
                fragmentTx.CommitAllowingStateLoss();
                YandexMetrica.ReportEvent(Today[e].title);
            }
            else
            {
                Toast.MakeText(Application.Context, Resources.GetString(Resource.String.no_internet), ToastLength.Short).Show();
            }
        }

        // подгонка количества строк описания под высоту карточки
        private void _AnimeRecycler_LayoutChange(object sender, View.LayoutChangeEventArgs e)
        {
            for (int i = 0; i < _AnimeRecycler.GetLayoutManager().ChildCount; i++)
            {
                if (_AnimeRecycler.GetLayoutManager().GetChildAt(i).IsShown == true)
                {
                    // получаем данные о видимом сейчас элементе
                    RelativeLayout v = this._AnimeRecycler.GetLayoutManager().GetChildAt(i) as RelativeLayout;
                    // Child positions 1, 3 and 4 of the item layout are taken as the last-day row,
                    // the release-day row and the description.
                    TextView last_day_text = v.GetChildAt(1) as TextView;
                    TextView release_day_text = v.GetChildAt(3) as TextView;
                    TextView card_description = v.GetChildAt(4) as TextView;
                    float height = v.Height - release_day_text.Height - last_day_text.Height - 30;
                    int lines = (int)(height / card_description.TextSize) - 2;
                    if (clicked_btn == "last_updated")
                    {
                        card_description.SetMaxLines(3);
                    }
                    else
                    {
                        //Если необходимо добавить новую строку с описанием
                        if (card_description.MaxLines != lines)
                        {
                            card_description.SetMaxLines(lines);
                        }
                    }
                }
            }
        }

        // Обработка тапа по кнопке "Понравившееся"
        private void _btn_anime_favorites_Click(object sender, EventArgs e)
        {
            SetDashboardTab("favorites");
        }

        // Обработчик свайпа главной страницы
        private async void SwipeRefreshLayout_Refresh(object sender, EventArgs e)
        {
            // When offline, the spinner is stopped at once, because LoadData is not reached on
            // this path to stop it.
            if (!api.IsOnline())
            {
                swipeRefreshLayout.Refreshing = false;
                Toast.MakeText(Application.Context, Resources.GetString(Resource.String.no_internet), ToastLength.Short).Show();
            }
            else
            {
                try
                {
                    var setedit = _settings.Edit();
                    if (_settings.GetString("registred_token", "") != "")
                    {
                        jsonString = await api.GetAsync(api.GetApiDomain() + "/dashboard/" + _settings.GetString("registred_token", ""));
                    }
                    else
                    {
                        jsonString = await api.GetAsync(api.GetApiDomain() + "/dashboard");
                    }
                    if (jsonString != "")
                    {
                        setedit.Apply();
                        // The old entry is removed before saving, so the cache holds only the
                        // newest reply.
                        _cache.RemoveFromCache("Dashboard");
                        _cache.SaveToCache(jsonString, "Dashboard");
                    }
                    
                }
                catch (Exception ex)
                {
                    YandexMetrica.ReportError("Refresh", ex.Message);
                }

                // обновление списка
                LoadData();

            }
        }

        // Обработка тапа по кнопке "Онгоинги"
        private void _btn_anime_ongoings_Click(object sender, EventArgs e)
        {
            SetDashboardTab("ongoings");
        }

        // Обработка тапа по кнопке "Анонсы"
        private void _btn_anime_anonces_Click(object sender, EventArgs e)
        {
            SetDashboardTab("anonces");
        }

        // Обработка тапа по кнопке "Обновления"
        private void _btn_anime_updates_Click(object sender, EventArgs e)
        {
            SetDashboardTab("last_updated");
        }

        /// <summary>
        /// Makes one tab active. It records the key in clicked_btn, reports the tap, colours that
        /// button, label and icon as selected and the other three as unselected, and attaches that
        /// tab's adapter to the shared recycler. The "show all" button is shown only for ongoings
        /// and favourites. An unknown key updates clicked_btn and the event but matches no case, so
        /// the screen does not change.
        /// </summary>
        private void SetDashboardTab(string type = "last_updated")
        {
            clicked_btn = type;
            YandexMetrica.ReportEvent("Dashboard нажатие на " + type);
            switch (type)
            {
                case "last_updated":
                    _show_all_btn.Visibility = ViewStates.Gone;
                    _btn_anime_updates.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_selected_background);
                    _btn_anime_anonces.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_background);
                    _btn_anime_ongoings.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_background);
                    _btn_anime_favorites.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_background);
                    _btn_anime_updates_text.SetTextColor(Resources.GetColor(Resource.Color.btn_selected_text));
                    _btn_anime_anonces_text.SetTextColor(Resources.GetColor(Resource.Color.btn_unselected_text));
                    _btn_anime_ongoings_text.SetTextColor(Resources.GetColor(Resource.Color.btn_unselected_text));
                    _btn_anime_favorites_text.SetTextColor(Resources.GetColor(Resource.Color.btn_unselected_text));
                    _icon_updates.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_selected_text);
                    _icon_anonces.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_text);
                    _icon_ongoing.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_text);
                    _icon_favorites.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_text);
                    // Swapping the adapter on one recycler is how tabs change. The handlers rely
                    // on clicked_btn matching the adapter attached here.
                    _AnimeRecycler.SetAdapter(_LastUpdatesAdapter);
                    _LastUpdatesAdapter.NotifyDataSetChanged();
                    break;
                case "anonces":
                    _show_all_btn.Visibility = ViewStates.Gone;
                    _btn_anime_updates.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_background);
                    _btn_anime_anonces.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_selected_background);
                    _btn_anime_ongoings.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_background);
                    _btn_anime_favorites.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_background);
                    _btn_anime_updates_text.SetTextColor(Resources.GetColor(Resource.Color.btn_unselected_text));
                    _btn_anime_anonces_text.SetTextColor(Resources.GetColor(Resource.Color.btn_selected_text));
                    _btn_anime_ongoings_text.SetTextColor(Resources.GetColor(Resource.Color.btn_unselected_text));
                    _btn_anime_favorites_text.SetTextColor(Resources.GetColor(Resource.Color.btn_unselected_text));
                    _icon_updates.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_text);
                    _icon_anonces.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_selected_text);
                    _icon_ongoing.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_text);
                    _icon_favorites.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_text);
                    _AnimeRecycler.SetAdapter(_AnoncesAdapter);
                    _AnoncesAdapter.NotifyDataSetChanged();
                    break;
                case "ongoings":
                    _show_all_btn.Visibility = ViewStates.Visible;
                    _btn_anime_updates.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_background);
                    _btn_anime_anonces.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_background);
                    _btn_anime_ongoings.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_selected_background);
                    _btn_anime_favorites.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_background);
                    _btn_anime_updates_text.SetTextColor(Resources.GetColor(Resource.Color.btn_unselected_text));
                    _btn_anime_anonces_text.SetTextColor(Resources.GetColor(Resource.Color.btn_unselected_text));
                    _btn_anime_ongoings_text.SetTextColor(Resources.GetColor(Resource.Color.btn_selected_text));
                    _btn_anime_favorites_text.SetTextColor(Resources.GetColor(Resource.Color.btn_unselected_text));
                    _icon_updates.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_text);
                    _icon_anonces.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_text);
                    _icon_ongoing.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_selected_text);
                    _icon_favorites.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_text);
                    _AnimeRecycler.SetAdapter(_OngoingsAdapter);
                    _OngoingsAdapter.NotifyDataSetChanged();
                    break;
                case "favorites":
                    _show_all_btn.Visibility = ViewStates.Visible;
                    _btn_anime_updates.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_background);
                    _btn_anime_anonces.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_background);
                    _btn_anime_ongoings.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_background);
                    _btn_anime_favorites.BackgroundTintList = Resources.GetColorStateList(Resource.Color.btn_selected_background);
                    _btn_anime_updates_text.SetTextColor(Resources.GetColor(Resource.Color.btn_unselected_text));
                    _btn_anime_anonces_text.SetTextColor(Resources.GetColor(Resource.Color.btn_unselected_text));
                    _btn_anime_ongoings_text.SetTextColor(Resources.GetColor(Resource.Color.btn_unselected_text));
                    _btn_anime_favorites_text.SetTextColor(Resources.GetColor(Resource.Color.btn_selected_text));
                    _icon_updates.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_text);
                    _icon_anonces.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_text);
                    _icon_ongoing.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_unselected_text);
                    _icon_favorites.ImageTintList = Resources.GetColorStateList(Resource.Color.btn_selected_text);
                    _AnimeRecycler.SetAdapter(_FavoritesAdapter);
                    _FavoritesAdapter.NotifyDataSetChanged();
                    break;
            }
        }

        // Тап на аниме в списке обновлений,анонсов,онгоингов и избранного
        private async void _AnimeAdapter_ItemClick(object sender, int e)
        {
            string animeid = "";
            string title = "";
            switch (clicked_btn)
            {
                case "last_updated":
                    animeid = LastUpdates[e].id;
                    title = LastUpdates[e].title;
                    break;
                case "anonces":
                    animeid = Anonces[e].id;
                    title = Anonces[e].title;
                    break;
                case "ongoings":
                    animeid = Ongoings[e].id;
                    title = Ongoings[e].title;
                    break;
                case "favorites":
                    animeid = Favorites[e].id;
                    title = Favorites[e].title;
                    break;
                default:
                    animeid = LastUpdates[e].id;
                    title = LastUpdates[e].title;
                    break;
            }
            // Navigation waits for LoadAnimeData to finish, then replaces the dashboard with a
            // back-stack entry and commits with state loss allowed, as in the today handler.
            if (api.IsOnline())
            {
                MainActivity.main_fragment = "";
                FragmentTransaction fragmentTx = FragmentManager.BeginTransaction();
                Fragments.AnimeInfoFragment animeInfoFragment = new Fragments.AnimeInfoFragment();
                animeInfoFragment.anime_id = animeid;
                animeInfoFragment.anime_title = title;
                animeInfoFragment.AnimeJson = await api.LoadAnimeData(animeid);
                fragmentTx.AddToBackStack("rasp_" + animeid);
                fragmentTx.Replace(Resource.Id.frameLayout, animeInfoFragment);
                fragmentTx.CommitAllowingStateLoss();
                YandexMetrica.ReportEvent(title);
            }
            else
            {
                Toast.MakeText(Application.Context, Resources.GetString(Resource.String.no_internet), ToastLength.Short).Show();
            }
        }

        /// <summary>
        /// Rebuilds every list from jsonString. It clears all five, walks the top-level properties
        /// of the JSON object by name and skips unknown ones, refills each list and updates its tab
        /// button and adapter, then selects the last-updated tab. If parsing fails partway, the
        /// lists keep what was added before the failure, the tab is not reset and only the spinner
        /// is stopped.
        /// </summary>
        private void LoadData()
        {
            LastUpdates.Clear();
            Anonces.Clear();
            Ongoings.Clear();
            Favorites.Clear();
            Today.Clear();
            try
            {
                // Throws on empty, null or non-object text; the catch below handles that.
                var json = JObject.Parse(jsonString);
                List<JToken> tokens = json.Children().ToList();
                foreach (JProperty item in tokens)
                {
                    item.CreateReader();
                    switch (item.Name)
                    {
                        case "information":
                            // Each section is expected to be an array of objects. foreach casts
                            // every element to JObject, and any other shape throws into the outer
                            // catch. The "information" section runs the loop body once per
                            // element, so the last one wins.
                            foreach (JObject q in item.Values())
                            {
                                // This prefix applies only to sections that come after
                                // "information" in the JSON. Sections before it use the previous
                                // poster_link, which is "" on first load.
                                poster_link = (string)q["poster_link"];
                                is_nextday = (string)q["is_nextday"];
                                // The count is compared as a string. "0" hides the badge, "5"
                                // shows "5", and a missing key gives null, which is not "0", so
                                // the badge is shown with empty text.
                                if ((string)q["favorites_count"] != "0")
                                {
                                    _fav_count_text.Visibility = ViewStates.Visible;
                                }
                                else
                                {
                                    _fav_count_text.Visibility = ViewStates.Gone;
                                }
                                _fav_count_text.Text = (string)q["favorites_count"];
                            }
                            break;
                        case "last_updated":
                            foreach (JObject q in item.Values())
                            {
                                // Only last-updated entries carry an episode field. Missing keys
                                // become null strings through the JToken casts.
                                LastUpdates.Add(new AnimePopular
                                {
                                    title = (string)q["title"],
                                    poster = poster_link + (string)q["poster"],
                                    id = (string)q["anime_id"],
                                    day_of_week = (string)q["day_of_week"],
                                    description = (string)q["description"],
                                    cats = (string)q["cats"],
                                    rating = (string)q["rating"],
                                    episode = (string)q["episode"]
                                });
                            }
                            // A tab button is hidden when its section arrives empty. A section
                            // that is absent from the JSON leaves its button's visibility
                            // unchanged.
                            if (LastUpdates.Count == 0)
                            {
                                _btn_anime_updates.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                _btn_anime_updates.Visibility = ViewStates.Visible;
                            }
                            _LastUpdatesAdapter.NotifyDataSetChanged();
                            break;
                        case "anonces":
                            foreach (JObject q in item.Values())
                            {
                                Anonces.Add(new AnimePopular
                                {
                                    title = (string)q["title"],
                                    poster = poster_link + (string)q["poster"],
                                    id = (string)q["anime_id"],
                                    day_of_week = (string)q["day_of_week"],
                                    description = (string)q["description"],
                                    cats = (string)q["cats"],
                                    rating = (string)q["rating"]
                                });
                            }
                            if (Anonces.Count == 0)
                            {
                                _btn_anime_anonces.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                _btn_anime_anonces.Visibility = ViewStates.Visible;
                            }
                            _AnoncesAdapter.NotifyDataSetChanged();
                            break;
                        case "ongoings":
                            foreach (JObject q in item.Values())
                            {
                                Ongoings.Add(new AnimePopular
                                {
                                    title = (string)q["title"],
                                    poster = poster_link + (string)q["poster"],
                                    id = (string)q["anime_id"],
                                    day_of_week = (string)q["day_of_week"],
                                    description = (string)q["description"],
                                    cats = (string)q["cats"],
                                    rating = (string)q["rating"]
                                });
                            }
                            if (Ongoings.Count == 0)
                            {
                                _btn_anime_ongoings.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                _btn_anime_ongoings.Visibility = ViewStates.Visible;
                            }
                            _OngoingsAdapter.NotifyDataSetChanged();
                            break;
                        case "favorites":
                            foreach (JObject q in item.Values())
                            {
                                Favorites.Add(new AnimePopular
                                {
                                    title = (string)q["title"],
                                    poster = poster_link + (string)q["poster"],
                                    id = (string)q["anime_id"],
                                    day_of_week = (string)q["day_of_week"],
                                    description = (string)q["description"],
                                    cats = (string)q["cats"],
                                    rating = (string)q["rating"]
                                });
                            }
                            if (Favorites.Count == 0)
                            {
                                _btn_anime_favorites.Visibility = ViewStates.Gone;
                            }
                            else
                            {
                                _btn_anime_favorites.Visibility = ViewStates.Visible;
                            }
                            _FavoritesAdapter.NotifyDataSetChanged();
                            break;
                        case "today":
                            foreach (JObject q in item.Values())
                            {
                                // is_updated is always set to "false" for today entries. The
                                // adapter is attached here rather than in OnCreateView, so the
                                // strip stays without an adapter until a "today" section is
                                // parsed.
                                Today.Add(new AnimeToday
                                {
                                    title = (string)q["title"],
                                    poster = poster_link + (string)q["poster"],
                                    id = (string)q["anime_id"],
                                    is_updated = "false"
                                });
                            }
                            _TodayRecycler.SetAdapter(_TodayAdapter);
                            _TodayAdapter.NotifyDataSetChanged();
                            break;
                        default:
                            continue;
                    }
                }
                // Every successful load, including a swipe refresh, returns the view to the
                // last-updated tab and attaches its adapter.
                SetDashboardTab("last_updated");
                swipeRefreshLayout.Refreshing = false;
            }
            catch (Exception e)
            {
                // The error message goes to Metrica and the spinner is stopped so the refresh
                // indicator does not stay on.
                YandexMetrica.ReportError("Dashboard Data Loader", e.Message);
                swipeRefreshLayout.Refreshing = false;
            }
        }
    }
}
