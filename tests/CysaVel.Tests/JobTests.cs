/*
 * Drives the app end to end, one fact per job, through the Phone harness against the API server
 * AppFixture runs in process, so every answer the app gets comes from Server and ApiState. Each
 * test launches a fresh phone, taps, types and scrolls by view id, then checks the screen, cache
 * files, preferences and the ApiState that requests change. The ApiState is shared by all tests,
 * so tests that sign in use NewLogin, and expected counts come from App.Api.Titles wherever the
 * seed data decides them.
 */
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Com.Yandex.Mobile.Ads.Banner;
using Xunit;

namespace CysaVel.Tests
{
    // One short test for each job of the app, driven as a person drives it.
    public class JobTests : AppTest
    {
        public JobTests(AppFixture app) : base(app) { }

        /// <summary>
        /// ISO weekday, as in Server.Iso: Sunday (DayOfWeek 0) gives (0 + 6) % 7 + 1 = 7, and
        /// Monday gives 1. It reads local time like the server's default Clock, so both agree on
        /// today unless a test replaces Clock.
        /// </summary>
        static int Today => ((int)DateTime.Now.DayOfWeek + 6) % 7 + 1;

        /// <summary>
        /// The splash activity must appear in the launch transcript even though MainActivity is on
        /// top afterwards, and the stored schedule date is compared with today's UTC date in
        /// dd-MM-yyyy form.
        /// </summary>
        [Fact]
        public void Startup_creates_the_channels_caches_home_and_schedule_and_hands_over()
        {
            var screen = Launch();

            Assert.Contains("activity: SplashScreen", screen);
            Assert.Equal("MainActivity", Activity);
            Assert.Equal(new[] { "AuthCodes", "NewEpisodes" }, Phone.Notifications.Channels.Keys.OrderBy(k => k));
            Assert.Contains("\"today\"", File.ReadAllText(Path.Combine(Data, "cache", "Dashboard.json")));
            Assert.Contains("\"information\"", File.ReadAllText(Path.Combine(Data, "cache", "Schedule.json")));
            Assert.Equal(DateTime.UtcNow.Date.ToString("dd-MM-yyyy"), Phone.Preferences.GetString("schedule_last_update", ""));
        }

        /// <summary>
        /// The second launch needs a new phone, and NewPhone reuses the same Data folder, so
        /// whatever the first launch cached stays in place. The expected headings depend on seed
        /// titles 3 and 13.
        /// </summary>
        [Fact]
        public void A_link_or_an_extra_given_to_the_launcher_opens_that_title()
        {
            Launch("cyvolin://anime?id=3");
            Assert.Equal("Стальные крылья (2 сезон) / Steel Wings Season 2", Text("_RusTitle"));

            Phone.Dispose();
            Phone = NewPhone();
            Launch(extras: new() { ["open_anime"] = "13" });
            Assert.Equal("Город без имени / City Without a Name", Text("_RusTitle"));
        }

        /// <summary>
        /// A Back on home, with no page open over it, ends the app instead of reopening the
        /// catalogue.
        /// </summary>
        [Fact]
        public void The_bottom_bar_switches_pages_and_back_returns_home_then_ends_the_app()
        {
            Launch();
            Phone.Tap("nav_profile");
            Assert.True(Visible("gv_allanime"));
            Phone.Back();
            Assert.False(Visible("gv_allanime"));
            Assert.True(Visible("AnimeRecycler"));

            Phone.Item("AnimeRecycler", 0);
            Assert.True(Visible("_RusTitle"));
            Phone.Back();
            Assert.False(Visible("_RusTitle"));

            Phone.Back();
            Assert.True(Phone.Ended);
        }

        /// <summary>
        /// The expected size of TodayRecycler repeats Dashboard's rule: today's ongoing titles, or
        /// the next day's when there are none. So on Sunday (Today = 7), with nothing airing, it
        /// counts weekday 7 % 7 + 1 = 1.
        /// </summary>
        [Fact]
        public void Home_shows_the_guest_header_todays_titles_and_tabs_and_show_all_opens_the_catalogue()
        {
            Launch();
            Assert.Equal("Гость", Text("Guest_text"));
            Assert.False(Visible("bookmark_btn"));
            var ongoing = App.Api.Titles.Where(t => t.Ongoing).ToList();
            var today = ongoing.Count(t => t.Weekday == Today);
            Assert.Equal(today > 0 ? today : ongoing.Count(t => t.Weekday == Today % 7 + 1), Count("TodayRecycler"));
            Assert.Equal(Phone.Find<ImageView>("anime_horisontal_imgThumbnail").Width, Phone.Find<TextView>("episode_horisontal_label_epcount").Width);

            // Dashboard sends every announced title unpaged, and that tab offers no show-all
            // button.
            Phone.Tap("btn_anime_anonces");
            Assert.Equal(App.Api.Titles.Count(t => t.Status == "announced"), Count("AnimeRecycler"));
            Assert.False(Visible("show_all_btn"));

            Phone.Tap("btn_anime_ongoings");
            Phone.Tap("show_all_btn");
            Assert.Equal("Онгоинги", Text("types_list_btn"));
            Assert.Equal(ongoing.Count, Count("gv_allanime"));
        }

        /// <summary>
        /// Counts follow the server's PageSize of 12, so one scroll adds a second page. After one
        /// more scroll, clearing the filters and scrolling once gives 24 again, so clearing starts
        /// the list over from the first page.
        /// </summary>
        [Fact]
        public void The_catalogue_pages_while_scrolling_filters_by_genre_and_opens_a_title()
        {
            Launch();
            Phone.Tap("nav_profile");
            Assert.Equal(12, Count("gv_allanime"));
            Phone.Scroll("gv_allanime");
            Assert.Equal(24, Count("gv_allanime"));
            Phone.Scroll("gv_allanime");
            Phone.Tap("ClearFilterBtn");
            Phone.Scroll("gv_allanime");
            Assert.Equal(24, Count("gv_allanime"));

            // The genre row is found by its text, because its index depends on the list's order.
            // Titles are sorted by Id and Catalog keeps that order, so card 0 is the lowest-id
            // title with that genre.
            Phone.Tap("filter_genre");
            var list = Phone.Find<ListView>("filter_list");
            Phone.Item("filter_list", Enumerable.Range(0, list.ChildCount).First(i => ((TextView)list.GetChildAt(i)).Text == "Спорт"));
            Assert.Equal("Спорт", Text("genres_list_btn"));
            Assert.Equal(App.Api.Titles.Count(t => t.Genres.Contains("Спорт")), Count("gv_allanime"));

            Phone.Item("gv_allanime", 0);
            Assert.Contains(App.Api.Titles.First(t => t.Genres.Contains("Спорт")).Title, Text("_RusTitle"));
        }

        /// <summary>
        /// day_calendar1 shows the day of the month of this week's Monday, the first of Info's
        /// days: on Wednesday the 15th, Today is 3, so monday is 15 + 1 - 3 = 13.
        /// </summary>
        [Fact]
        public void The_title_page_shows_details_countdown_weekday_similar_titles_and_toggles_the_description()
        {
            Launch("cyvolin://anime?id=1");
            Assert.Equal("7 из 12", Text("_Episodes"));
            Assert.Equal("ТВ", Text("_Typedata"));
            Assert.Matches(@"^(\d+ (день|дня|дней) )?\d\d:\d\d:\d\d$", Text("TextTimer"));
            Assert.True(Visible("RaspDayPanel"));
            var monday = DateTime.Now.Date.AddDays(1 - Today);
            Assert.Equal(monday.Day.ToString(), Text("day_calendar1"));
            Assert.True(Count("_recyclerView1") > 1);

            Phone.Tap("open_description");
            Assert.Equal("Свернуть", Text("open_description"));
            Phone.Tap("open_description");
            Assert.Equal("Подробнее", Text("open_description"));
            Assert.Equal(8, Phone.Find<TextView>("_Description").MaxLines);

            // While a similar title is on top, the first page's blanked countdown stays empty for
            // 700 ms, so a hidden page stops updating. Back on that page, the timer found afresh
            // must fill in again. The grid's 7 cards match Episodes, which lists episodes 1
            // through Anime.Episodes.
            var countdown = Phone.Find<TextView>("TextTimer");
            Phone.Item("_recyclerView1", 0);
            Assert.DoesNotContain("Клинок северного ветра /", Text("_RusTitle"));
            Phone.Do(() => countdown.Text = "");
            Phone.Wait(700);
            Assert.Equal("", countdown.Text);
            Phone.Back();
            countdown = Phone.Find<TextView>("TextTimer");
            Phone.Do(() => countdown.Text = "");
            Phone.Wait(700);
            Assert.NotEqual("", countdown.Text);
            Phone.Tap("btn_play");
            Assert.Equal(7, Count("episodes_gridview"));
        }

        /// <summary>
        /// SignIn registers the unknown login. Card index 1 is episode 2, and video URLs end in
        /// title id, episode and quality, here /2/2/480.mp4. Playing must report the view with the
        /// login, which CountView adds to that user's Seen set.
        /// </summary>
        [Fact]
        public void An_episode_plays_in_the_chosen_quality_is_marked_seen_and_back_closes_the_player()
        {
            Launch();
            var login = NewLogin();
            SignIn(login);
            Play("астроном", 1);

            var player = Phone.Find<Com.Google.Android.Exoplayer2.UI.PlayerView>("player").Player as Com.Google.Android.Exoplayer2.SimpleExoPlayer;
            Assert.EndsWith("/2/2/480.mp4", player.Item.Uri);
            Assert.Equal("2 серия", Text("player_episode_title"));
            Assert.True(App.Api.FindUser(login).HasSeen(2, 2));

            Phone.Wait(300);
            Phone.Tap("exo_quality");
            Assert.False(Visible("btn1080"));
            var before = player.CurrentPosition;
            Phone.Tap("btn720");
            Assert.EndsWith("/2/2/720.mp4", player.Item.Uri);
            Assert.Equal("2 серия HD", Text("player_episode_title"));
            Assert.True(player.CurrentPosition >= before);

            // Back in the catalogue, the button offers to continue from episode 2, the highest
            // entry in Seen, which Info sends as last_episode. Only the played episode carries the
            // seen mark.
            Phone.Back();
            Assert.False(Visible("videoPlayer"));
            Assert.False(player.IsPlaying);
            Assert.True(Visible("episodes_gridview"));

            Phone.Tap("btn_back");
            Phone.Tap("btn_back");
            Phone.Item("gv_allanime", 0);
            Assert.Equal("Продолжить с 2 серии", Text("btn_play"));
            Phone.Tap("btn_play");
            var grid = Phone.Find<GridView>("episodes_gridview");
            bool Seen(int i) => grid.GetChildAt(i).FindViewById<ImageView>(Resource.Id.episode_issawed).Visibility == Android.Views.ViewStates.Visible;
            Assert.False(Seen(0));
            Assert.True(Seen(1));

            Phone.Tap("btn_back");
            Phone.Tap("btn_back");
            Phone.Type("edit_search_anime", "город без имени");
            Phone.Item("gv_allanime", 0);
            Phone.Tap("btn_play");
            Assert.Equal(1, Count("episodes_gridview"));
        }

        /// <summary>
        /// Pins the server clock to noon on this week's Thursday: with Today = 6, AddDays(4 - 6)
        /// goes back two days. Clock is restored right after loading because ApiState is shared,
        /// and only day 4 gets the tint from Schedule's t flag.
        /// </summary>
        [Fact]
        public void The_schedule_lists_the_week_hides_empty_days_marks_today_and_opens_a_title()
        {
            var thursday = DateTime.Now.Date.AddDays(4 - Today).AddHours(12);
            App.Api.Clock = () => thursday;
            try { Launch(); Phone.Tap("nav_schedule"); }
            finally { App.Api.Clock = () => DateTime.Now; }
            for (int day = 1; day <= 7; day++)
            {
                var titles = App.Api.Titles.Count(t => t.Ongoing && t.Weekday == day);
                Assert.Equal(titles > 0, Visible("day" + day + "_panel"));
                if (titles > 0) Assert.Equal(titles, Count("day" + day + "_Recycler"));
            }
            Assert.Equal("RH", Phone.Find<Android.Views.View>("day4_data").BackgroundTintList?.ToString());
            Assert.Null(Phone.Find<Android.Views.View>("day3_data").BackgroundTintList);

            // The doubled /android path matches no route on the server, so this refresh fails, and
            // the cached schedule file must survive it.
            Environment.SetEnvironmentVariable("API_DOMAIN", App.Domain + "/android");
            Phone.Refresh("swiperefresh");
            Online();
            Assert.True(File.Exists(Path.Combine(Data, "cache", "Schedule.json")));

            Phone.Item("day1_Recycler", 0);
            Assert.StartsWith(App.Api.Titles.First(t => t.Ongoing && t.Weekday == 1).Title, Text("_RusTitle"));
        }

        /// <summary>
        /// Empty fields are refused on the phone with a toast and a field error. A fresh login then
        /// registers, and the header shows it in upper case.
        /// </summary>
        [Fact]
        public void Sign_in_with_empty_fields_is_refused_and_a_new_login_registers_and_returns_home()
        {
            Launch();
            Phone.Tap("btn_logout");
            var screen = Phone.Tap("btn_login_autorisation");
            Assert.Contains("toast: Заполнены не все поля", screen);
            Assert.Equal("Поле не заполнено", Phone.Find<EditText>("_Login").Error);

            var login = NewLogin();
            Phone.Type("_Login", login);
            Phone.Type("_Password", "pw");
            screen = Phone.Tap("btn_login_autorisation");
            Assert.Contains("toast: Успешная регистрация", screen);
            Assert.Equal(login.ToUpper(), Text("Guest_text"));
            Assert.Equal("Пользователь", Text("auth_text"));
            Assert.True(Visible("bookmark_btn"));
            Assert.NotNull(App.Api.FindUser(login));
        }

        [Fact]
        public void The_profile_shows_the_user_opens_links_through_the_chooser_and_signs_out()
        {
            Launch();
            var login = NewLogin();
            SignIn(login);
            Phone.Tap("profile_btn1");
            Assert.Equal(login.ToUpper(), Text("Guest_text"));
            Assert.Equal("Пользователь", Text("auth_text"));

            Assert.Contains("chooser \"Открыть через\": android.intent.action.VIEW https://t.me/example_app_channel", Phone.Tap("btn_telega"));
            Assert.Contains("toast: Вы вышли из профиля", Phone.Tap("btn_logout"));
            Assert.Equal("Гость", Text("Guest_text"));
            Phone.Tap("profile_btn1");
            Assert.True(Visible("btn_login_autorisation"));
        }

        /// <summary>
        /// A new account starts with User.Notify false, and switching it on must reach the server.
        /// The chosen 720p must survive the next notification change and be the quality the player
        /// uses.
        /// </summary>
        [Fact]
        public void Settings_keep_the_quality_for_the_player_and_send_the_notification_switch()
        {
            Launch();
            var login = NewLogin();
            SignIn(login);
            Phone.Tap("nav_settings");
            Assert.Equal("1.0", Text("app_version"));
            Assert.Equal("Выключены", Text("new_episodes_data"));
            Phone.Tap("new_episodes");
            Phone.Tap("btn_on");
            Assert.Equal("Включены", Text("new_episodes_data"));
            Assert.True(App.Api.FindUser(login).Notify);

            Phone.Tap("quality_frame");
            Phone.Tap("btn720");
            Assert.Equal("720p", Text("user_quality"));
            Phone.Tap("new_episodes");
            Phone.Tap("btn_off");
            Assert.Equal("720p", Text("user_quality"));

            Play("астроном");
            Assert.Equal("1 серия HD", Text("player_episode_title"));
        }

        /// <summary>
        /// The harness writes analytics lines to Console.Error, so it is captured in a StringWriter
        /// and restored in finally. The launch with no server must log an error from the info
        /// loader but none from the episodes loader.
        /// </summary>
        [Fact]
        public void Plain_users_get_the_ad_banners_and_events_and_errors_are_reported()
        {
            var log = new StringWriter();
            var stderr = Console.Error;
            Console.SetError(log);
            try
            {
                Launch();
                Assert.True(Phone.Find<BannerAdView>("top_banner").Loaded);
                Phone.Tap("nav_profile");
                Assert.True(Phone.Find<BannerAdView>("bannerView").Loaded);
                Phone.Item("gv_allanime", 0);
                Assert.True(Phone.Find<BannerAdView>("banneradanime").Loaded);
                Phone.Tap("btn_play");
                Assert.True(Phone.Find<BannerAdView>("yaBanner").Loaded);

                Phone.Dispose();
                Offline();
                Phone = NewPhone();
                Launch("cyvolin://anime?id=1");
            }
            finally { Console.SetError(stderr); }
            Assert.Contains("metrica: event Каталог", log.ToString());
            Assert.Contains("metrica: error Anime Info Loader", log.ToString());
            Assert.DoesNotContain("metrica: error Episodes loader", log.ToString());
        }

        /// <summary>
        /// The push token must reach the server on sign-in, and again after Phone.Token refreshes
        /// it.
        /// </summary>
        [Fact]
        public void A_new_push_token_is_sent_to_the_api_and_a_push_reaches_the_messaging_service()
        {
            Launch();
            var login = NewLogin();
            SignIn(login);
            var user = App.Api.FindUser(login);
            Assert.Equal(Phone.PushToken, user.DeviceToken);

            Phone.Token();
            Assert.Equal(Phone.PushToken, user.DeviceToken);
            Assert.Contains("push delivered to MyFirebaseMessagingService", Phone.Push(new Dictionary<string, string> { ["title"] = "Новая серия" }));
        }

        /// <summary>
        /// The server answers every poster name with the same blank 4x4 PNG, so the card first
        /// shows 4x4. The app then caches that poster under its Poster name.
        /// </summary>
        [Fact]
        public void A_poster_is_shown_then_kept_scaled_in_the_cache_and_read_from_it_next_time()
        {
            Launch();
            var poster = Path.Combine(Data, "cache", App.Api.Titles[0].Poster);
            var card = Phone.Find<ImageView>("anime_horizontal_imageView");
            Assert.Equal("bitmap 4x4", card.Shows.ToString());
            SpinWait.SpinUntil(() => File.Exists(poster) && new FileInfo(poster).Length > 0, 5000);

            // The server root answers with text, not a PNG, so saving it must return false. An
            // ImageView that was never laid out must still get its file written. After a page
            // switch, the card shows a bitmap at its measured size.
            Assert.False(new Functions.FileCache().SaveImageToCache(App.Domain.Replace("/android", "")));
            var unmeasured = Path.Combine(Data, "cache", "unmeasured.png");
            Phone.Do(() => Square.Picasso.Picasso.Get().Load(App.Domain.Replace("/android", "/posters/a1.png")).Into(new PicassoTarget(new ImageView(Phone.Top), "unmeasured.png", "poster")));
            Assert.True(SpinWait.SpinUntil(() => File.Exists(unmeasured) && new FileInfo(unmeasured).Length > 0, 5000));

            Phone.Tap("nav_profile");
            Assert.Equal("bitmap " + card.Width + "x" + card.Height, Phone.Find<ImageView>("anime_horizontal_imageView").Shows.ToString());
        }

        /// <summary>
        /// Both adapters bind the same item. The vertical card splits ep_number "3/12" and shows
        /// the seen mark, while the horizontal card shows views and keeps that mark gone.
        /// </summary>
        [Fact]
        public void The_new_episode_cards_bind_their_episodes()
        {
            Launch();
            var episodes = new List<NewEpisodes>
            {
                new NewEpisodes { animeTitle = "Весенний вальс", ep_number = "3/12", views = "7", is_saw = "Visible", screenshot = App.Domain.Replace("/android", "/screens/a9_e3.png") },
            };
            RecyclerView vertical = null, horizontal = null;
            Phone.Do(() =>
            {
                vertical = new RecyclerView(Phone.Top);
                vertical.SetLayoutManager(new LinearLayoutManager(Phone.Top));
                vertical.SetAdapter(new EpisodesAdapter(episodes));
                horizontal = new RecyclerView(Phone.Top);
                horizontal.SetLayoutManager(new LinearLayoutManager(Phone.Top, LinearLayoutManager.Horizontal, false));
                horizontal.SetAdapter(new myNewEpisodesAdapter(episodes));
            });

            var card = vertical.GetChildAt(0);
            Assert.Equal("Весенний вальс", card.FindViewById<TextView>(Resource.Id.anime_horizontal_title).Text);
            Assert.Equal("3", card.FindViewById<TextView>(Resource.Id.vertical_episodestext).Text);
            Assert.Equal("12", card.FindViewById<TextView>(Resource.Id.vertical_episodes).Text);
            Assert.Equal(Android.Views.ViewStates.Visible, card.FindViewById<TextView>(Resource.Id.vertical_isSaw).Visibility);
            card = horizontal.GetChildAt(0);
            Assert.Equal("7", card.FindViewById<TextView>(Resource.Id.episodes_horizontal_views).Text);
            Assert.Equal(Android.Views.ViewStates.Gone, card.FindViewById<TextView>(Resource.Id.vertical_isSaw).Visibility);
            Assert.Equal("bitmap 4x4", card.FindViewById<ImageView>(Resource.Id.episodes_horizontal_screenshot).Shows.ToString());
        }
    }
}
