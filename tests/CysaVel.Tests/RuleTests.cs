/*
 * UI tests for the app, run against a simulated phone and a fake API held by the fixture. Each
 * test launches the app, drives it through view ids with Phone.Tap, Type and Refresh, then reads
 * what is on screen, the fake API's user records, the cache files under Data or the stored
 * preferences. To restart the app, a test disposes Phone and assigns NewPhone before calling
 * Launch again, so the cache and preferences carry over between runs. Offline and Online switch
 * the API off and on for the launches that follow.
 */
using Android.Widget;
using Com.Google.Android.Exoplayer2;
using CysaVel.Functions;
using Xunit;

namespace CysaVel.Tests
{
    // The rules, branches and error paths that the jobs rest on.
    public class RuleTests : AppTest
    {
        public RuleTests(AppFixture app) : base(app) { }

        /// <summary>
        /// Casts the player view's Player to SimpleExoPlayer so tests can read the current item and
        /// position, and the cast throws if the view holds another player type.
        /// </summary>
        SimpleExoPlayer Player => (SimpleExoPlayer)Phone.Find<Com.Google.Android.Exoplayer2.UI.PlayerView>("player").Player;

        /// <summary>
        /// Taps the row of a ListView whose text matches exactly. Only rows currently laid out, up
        /// to ChildCount, are searched, and every row is cast to TextView. First throws if no row
        /// matches.
        /// </summary>
        void Pick(string list, string text)
        {
            var view = Phone.Find<ListView>(list);
            Phone.Item(list, Enumerable.Range(0, view.ChildCount).First(i => ((TextView)view.GetChildAt(i)).Text == text));
        }

        [Fact]
        public void Day_sklon_declines_the_day_word_by_the_number()
        {
            var api = new api_class();
            // Shows the rule for each ending: 1 and 21 take "день"; 2, 4, 22 and 34 take "дня"; 0,
            // 5, 9 and 10 take "дней". The teens 11, 12 and 111 also take "дней" despite ending in
            // 1 or 2.
            var words = new[] { "0", "1", "2", "4", "5", "9", "10", "11", "12", "21", "22", "34", "111" }.Select(api.Day_sklon);
            Assert.Equal(new[] { "дней", "день", "дня", "дня", "дней", "дней", "дней", "дней", "дней", "день", "дня", "дня", "дней" }, words);
        }

        [Fact]
        public void A_recycled_similar_title_card_shows_the_year_and_type_of_the_title_bound_last()
        {
            Launch();
            // Builds a poster address on the API host by swapping the "/android" part of Domain
            // for a poster path.
            string poster = App.Domain.Replace("/android", "/posters/a1.png");
            var similar = new List<SimilarAnimes>
            {
                new SimilarAnimes { title = "Первый", poster = poster, type = "ТВ", year = "2020" },
                new SimilarAnimes { title = "Второй", poster = poster, type = "0", year = "" },
                new SimilarAnimes { title = "Третий", poster = poster, type = "Фильм", year = "2021" },
            };
            // All three items are bound in turn to one holder, as a recycled view would be. The
            // middle item has type "0" and an empty year, so the final assertions check that
            // binding the third item sets the year and type text and visibility again rather than
            // keeping state from an earlier bind.
            var adapter = new AnimeInfoSimilarRecycler(similar);
            AnimeInfoSimilarRecyclerViewHolder holder = null;
            Phone.Do(() =>
            {
                holder = (AnimeInfoSimilarRecyclerViewHolder)adapter.OnCreateViewHolder(new AndroidX.RecyclerView.Widget.RecyclerView(Phone.Top), 0);
                for (int i = 0; i < similar.Count; i++) adapter.OnBindViewHolder(holder, i);
            });
            Assert.Equal("2021 год", holder.year_text.Text);
            Assert.Equal("Фильм", holder.type_text.Text);
            Assert.Equal(Android.Views.ViewStates.Visible, holder.add_info_year.Visibility);
            Assert.Equal(Android.Views.ViewStates.Visible, holder.add_info_type.Visibility);
        }

        [Fact]
        public void The_player_falls_back_from_1080_to_720_to_480_where_the_title_lacks_it()
        {
            Launch();
            Phone.Tap("nav_settings");
            Phone.Tap("quality_frame");
            Phone.Tap("btn1080");

            // Console.Error is redirected to capture the line the player writes with the episode
            // title. The finally block restores it even if Play fails, so later output is not
            // lost.
            var log = new StringWriter();
            var stderr = Console.Error;
            Console.SetError(log);
            // With 1080 chosen in settings, these three titles check each step of the fallback.
            // The first offers 1080 and gets the "FHD" suffix, the second tops out at 720 with
            // "HD", and the last has only 480 and gets no suffix.
            try { Play("клинок северного"); }
            finally { Console.SetError(stderr); }
            Assert.Equal("1 серия FHD", Text("player_episode_title"));
            Assert.Contains(": 1 серия FHD" + Environment.NewLine, log.ToString());
            Assert.EndsWith("/1080.mp4", Player.Item.Uri);
            Play("астроном");
            Assert.Equal("1 серия HD", Text("player_episode_title"));
            Assert.EndsWith("/720.mp4", Player.Item.Uri);
            Play("маяк");
            Assert.Equal("1 серия", Text("player_episode_title"));
            Assert.EndsWith("/480.mp4", Player.Item.Uri);
        }

        [Fact]
        public void The_skip_button_shows_inside_the_opening_only_and_jumps_past_it()
        {
            Launch();
            Play("маяк");
            // The wait lets playback run a little. The first title has no opening at that point,
            // so no skip button shows, while the second does.
            Phone.Wait(1300);
            Assert.False(Visible("player_btn_skip"));

            Play("астроном");
            Phone.Wait(1300);
            Assert.True(Visible("player_btn_skip"));
            Phone.Tap("player_btn_skip");
            // Skipping must seek to 85700 ms or later. After a short wait the button hides,
            // because the position is now outside the opening.
            Assert.True(Player.CurrentPosition >= 85700);
            Phone.Wait(400);
            Assert.False(Visible("player_btn_skip"));
        }

        [Fact]
        public void Next_and_previous_change_the_episode_and_full_screen_turns_the_phone_until_the_player_closes()
        {
            Launch();
            Play("астроном");
            // The first episode has no previous button; it appears once the player moves to
            // episode 2.
            Assert.False(Visible("exo_prev"));
            Phone.Tap("exo_next");
            Assert.Equal("2 серия", Text("player_episode_title"));
            Assert.True(Visible("exo_prev"));
            Phone.Tap("exo_prev");
            Assert.Equal("1 серия", Text("player_episode_title"));

            // Full screen turns the screen to landscape, hides the bottom navigation and switches
            // the button icon to exit. Closing the player undoes all of this and hides the player
            // view.
            Phone.Tap("exo_fullscreen");
            Assert.Contains("· landscape", Phone.Screen());
            Assert.False(Visible("navigation"));
            Assert.Equal("exo_styled_controls_fullscreen_exit", Phone.Find<ImageView>("exo_fullscreen").Shows.ToString());
            Phone.Tap("btn_player_close");
            Assert.Contains("· portrait", Phone.Screen());
            Assert.True(Visible("navigation"));
            Assert.False(Visible("videoPlayer"));
        }

        [Fact]
        public void The_catalogue_offers_favourites_only_when_signed_in_searches_after_the_fourth_letter_and_clears()
        {
            Launch();
            Phone.Tap("nav_profile");
            Phone.Tap("filter_types");
            // Signed out, the type filter offers two entries; after sign-in at the end of this
            // test it offers three.
            Assert.Equal(2, Count("filter_list"));
            Pick("filter_list", "Все типы");

            // Three letters leave the grid unfiltered at 12 items. The fourth letter starts a
            // search, whose results must match titles containing the capitalised "Клин".
            Phone.Type("edit_search_anime", "кли");
            Assert.Equal(12, Count("gv_allanime"));
            Phone.Type("edit_search_anime", "клин");
            Assert.Equal(App.Api.Titles.Count(t => t.Title.Contains("Клин")), Count("gv_allanime"));
            Phone.Tap("ClearFilterBtn");
            Assert.Equal("", Text("edit_search_anime"));
            Assert.Equal(12, Count("gv_allanime"));
            Phone.Type("edit_search_anime", "ветра & ova");
            Assert.True(Visible("NoSearchResult"));
            Phone.Type("edit_search_anime", "нет такого");
            Assert.True(Visible("NoSearchResult"));

            Phone.Type("edit_search_anime", "клинок");
            var grid = Phone.Find<GridView>("gv_allanime");
            var search = Phone.Find<EditText>("edit_search_anime");
            // The click and the text change run in one step. The opened title must still be the
            // one clicked, not an item from the list the new text would produce.
            Phone.Do(() => { grid.PerformItemClick(0); search.Text = "нет такого"; });
            Assert.StartsWith("Клинок", Text("_RusTitle"));

            Phone.Tap("nav_home");
            SignIn(NewLogin());
            Phone.Tap("nav_profile");
            Phone.Tap("filter_types");
            Assert.Equal(3, Count("filter_list"));
        }

        [Fact]
        public void Sign_in_answers_a_known_login_a_wrong_password_and_closed_registration()
        {
            Launch();
            var login = NewLogin();
            // The first sign-in with a fresh login creates the account. After logging out, its
            // status is raised on the server, and the next sign-in must show the status label for
            // it.
            SignIn(login, "right");
            Phone.Tap("btn_logout");
            App.Api.SetStatus(login, "donater");

            Assert.Contains("toast: Успешная авторизация", SignIn(login, "right"));
            Assert.Equal("Спонсор", Text("auth_text"));
            // The app restarts with the API down, and the stored status is then read back from
            // preferences.
            Phone.Dispose();
            Offline();
            Phone = NewPhone();
            Launch();
            Assert.Equal("user", Phone.Preferences.GetString("user_status", ""));
            Phone.Dispose();
            Online();
            Phone = NewPhone();
            Launch();
            Phone.Tap("btn_logout");
            Assert.Contains("toast: Данные для входа неверны!", SignIn(login, "wrong"));

            // Registration is reopened in finally so the API is left accepting sign-ups even if
            // the assertion fails.
            App.Api.RegistrationOpen = false;
            try { Assert.Contains("toast: Регистрация недоступна!", SignIn(NewLogin())); }
            finally { App.Api.RegistrationOpen = true; }
        }

        [Fact]
        public void Favourites_need_sign_in_switch_on_and_off_on_the_server_and_show_on_home()
        {
            // The deep link opens title 1 directly, without signing in, so the favourite button
            // can be tried while signed out.
            Launch("cyvolin://anime?id=1");
            Assert.Contains("toast: Необходима авторизация!", Phone.Tap("btn_fav"));

            Phone.Tap("nav_home");
            var login = NewLogin();
            SignIn(login);
            OpenTitle("клинок северного");
            Phone.Tap("btn_fav");
            // Each tap toggles title 1 in the server's favourites, and the button tint follows it.
            // The third tap leaves it added, so home shows a count of 1 after a refresh.
            Assert.Contains(1, App.Api.FindUser(login).Favorites);
            Assert.Equal("colorbtn_dark", Phone.Find<Android.Views.View>("btn_fav").BackgroundTintList.ToString());
            Phone.Tap("btn_fav");
            Assert.Empty(App.Api.FindUser(login).Favorites);
            Assert.Equal("colorbtn", Phone.Find<Android.Views.View>("btn_fav").BackgroundTintList.ToString());
            Phone.Tap("btn_fav");

            Phone.Tap("nav_home");
            Phone.Refresh("swipeRefreshLayout");
            Assert.Equal("1", Text("fav_count_text"));
            Phone.Tap("btn_anime_favorites");
            Assert.Equal(1, Count("AnimeRecycler"));
            Phone.Tap("bookmark_btn");
            Assert.Equal("Избранное", Text("types_list_btn"));
            Assert.Equal(1, Count("gv_allanime"));
        }

        [Fact]
        public void With_the_api_down_and_nothing_cached_the_pages_say_there_is_no_connection()
        {
            Offline();
            Launch();
            Assert.True(Visible("no_internet_layout"));
            Assert.Contains("toast: Расписание недоступно без интернета", Phone.Tap("nav_schedule"));
            Phone.Tap("nav_profile");
            Assert.True(Visible("no_internet_layout"));
            Assert.Contains("toast: Нет подключения к интернету", Phone.Refresh("swiperefresh"));
        }

        [Fact]
        public void With_the_api_down_a_cached_home_shows_with_the_poster_placeholders()
        {
            Launch();
            Phone.Dispose();
            // Cached posters are deleted, and the cached home page's poster addresses are pointed
            // at the unreachable host. The next start, with the API down, can show the titles but
            // must fall back to the placeholder image.
            foreach (var poster in Directory.GetFiles(Path.Combine(Data, "cache"), "*.png")) File.Delete(poster);
            var home = Path.Combine(Data, "cache", "Dashboard.json");
            var down = Offline().Replace("/android", "");
            File.WriteAllText(home, File.ReadAllText(home).Replace(App.Domain.Replace("/android", ""), down));

            Phone = NewPhone();
            Launch();
            Assert.False(Visible("no_internet_layout"));
            Assert.True(Count("AnimeRecycler") > 0);
            Assert.Equal("item", Phone.Find<ImageView>("anime_horizontal_imageView").Shows.ToString());
        }

        [Fact]
        public void A_refresh_or_start_that_fetches_nothing_keeps_and_shows_what_is_cached()
        {
            Launch();
            var titles = Count("AnimeRecycler");
            // Pointing API_DOMAIN at a wrong path makes fetches return nothing. The refresh must
            // then keep the titles already shown.
            Environment.SetEnvironmentVariable("API_DOMAIN", App.Domain + "/android");
            Phone.Refresh("swipeRefreshLayout");
            Assert.Equal(titles, Count("AnimeRecycler"));

            Phone.Tap("nav_schedule");
            var schedule = Path.Combine(Data, "cache", "Schedule.json");
            // The schedule cache is replaced with a single entry. A refresh that fetches nothing
            // must keep it, so the first day's list stays empty.
            File.WriteAllText(schedule, "{\"information\":[{\"today\":\"1\"}]}");
            Phone.Refresh("swiperefresh");
            Assert.Equal(0, Count("day1_Recycler"));

            // Back-dating the last update forces a schedule fetch at the next start. That fetch
            // also gets nothing, and the cache file must survive it.
            Phone.Preferences.Edit().PutString("schedule_last_update", "01-01-2000").Apply();
            Phone.Dispose();
            Phone = NewPhone();
            Launch();
            Assert.Equal(titles, Count("AnimeRecycler"));
            Assert.True(File.Exists(schedule));
        }

        [Fact]
        public void The_schedule_is_fetched_at_start_once_a_day()
        {
            var schedule = Path.Combine(Data, "cache", "Schedule.json");
            Launch();
            Phone.Dispose();
            // A second start on the same day must not fetch, so the stub without a "7" entry
            // stays. Once the last update is back-dated, the next start fetches a full schedule
            // that contains "7".
            File.WriteAllText(schedule, "{\"information\":[{\"today\":\"1\"}]}");
            Phone = NewPhone();
            Launch();
            Assert.DoesNotContain("\"7\"", File.ReadAllText(schedule));

            Phone.Preferences.Edit().PutString("schedule_last_update", "01-01-2000").Apply();
            Phone.Dispose();
            Phone = NewPhone();
            Launch();
            Assert.Contains("\"7\"", File.ReadAllText(schedule));
        }
    }
}
