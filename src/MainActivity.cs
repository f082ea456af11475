/*
 * Hosts the app's fragments in one frame layout under a bottom navigation bar, and coordinates the
 * video player state held in AnimeEpisodes' static fields. OnCreate puts the dashboard on the back
 * stack under the tag "main" and starts analytics. When started with an anime id (from
 * SplashScreen or a notification's action extra), it fetches that anime's data and overlays an
 * info fragment. Navigation, Back and rotation each check AnimeEpisodes.IsPlaying to stop, resume
 * or resize the player. Several views and flags are static, so other classes share them across
 * instances.
 */
using System;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Com.Yandex.Metrica;
using Android.Views;
using Android.Widget;
using Android.Gms.Common;
using Google.Android.Material.BottomNavigation;
using Android.Content.Res;
using CysaVel.Fragments;
using CysaVel.Functions;
using Fragment = Android.App.Fragment;
using Google.Android.Material.Navigation;

namespace CysaVel
{
	[Activity(Label = "@string/app_name", ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize, Theme = "@style/AppTheme.NoActionBar")]
	public class MainActivity : Activity, NavigationBarView.IOnItemSelectedListener
	{
		public FrameLayout _FrameLayout;
		/// <summary>
		/// Records the last chosen screen: "main", "intent" or a nav tab name.
		/// </summary>
		public static string main_fragment = "";
		public static RelativeLayout _loaderSplash;
		public static TextView SplashLoadingText;
		public ISharedPreferences _settings;
		public static RelativeLayout no_internet_layout;
		/// <summary>
		/// While true, Back does not pop the fragment back stack. Each tab selection other than
		/// home resets it to false.
		/// </summary>
		public static bool ignore_history = false;
		api_class api = new api_class();

		public static BottomNavigationView menu;
		protected async override void OnCreate(Bundle savedInstanceState)
		{
			// Playback paused in OnSaveInstanceState is resumed when the activity is recreated.
			if (savedInstanceState != null)
			{
				if (AnimeEpisodes.IsPlaying)
				{
					AnimeEpisodes.player.Play();
				}
			}
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.dashboard_layout);
			IsPlayServicesAvailable();
			_settings = Android.Preferences.PreferenceManager.GetDefaultSharedPreferences(Application.Context);
			_FrameLayout = FindViewById<FrameLayout>(Resource.Id.frameLayout);
			SplashLoadingText = FindViewById<TextView>(Resource.Id.splash_message);

			menu = FindViewById<BottomNavigationView>(Resource.Id.navigation);
			menu.SetOnItemSelectedListener(this);
			no_internet_layout = FindViewById<RelativeLayout>(Resource.Id.no_internet_layout);

			Android.App.FragmentTransaction fragmentTx = this.FragmentManager.BeginTransaction();
			DashboardFragment dashboardFragment = new DashboardFragment();
			// Pushed under "main" so OnBackPressed can find the dashboard by tag, and so the stack
			// count starts at one.
			fragmentTx.AddToBackStack("main");
			fragmentTx.Add(Resource.Id.frameLayout, dashboardFragment, "main");
			fragmentTx.Commit();
			YandexMetricaConfig config = YandexMetricaConfig.NewConfigBuilder("YOUR_APPMETRICA_API_KEY").Build();
			YandexMetrica.Activate(this, config);
			YandexMetrica.EnableActivityAutoTracking(this.Application);

			Intent AnimeIntent = this.Intent;
			if (AnimeIntent.Extras != null)
			{
				string anime_id;
				if (AnimeIntent.Extras.ContainsKey("cyvolin_action"))
				{
					string click_action = AnimeIntent.Extras.GetString("cyvolin_action");
					// The id is the text after the first '='. For example "open?id=7" yields "7".
					anime_id = click_action.Split("=")[1];
				}
				else
				{
					anime_id = AnimeIntent.Extras.GetString("anime_id");
				}
				

				main_fragment = "intent";

				Android.App.FragmentTransaction fragmentTx1 = this.FragmentManager.BeginTransaction();
				AnimeInfoFragment animeInfoFragment = new AnimeInfoFragment();

				// OnCreate is async void, so the lifecycle continues during this fetch. If state
				// has been saved by then, a plain Commit would throw, which
				// CommitAllowingStateLoss avoids.
				animeInfoFragment.AnimeJson = await api.LoadAnimeData(anime_id);
				animeInfoFragment.anime_id = anime_id;
				fragmentTx1.Add(Resource.Id.frameLayout, animeInfoFragment);
				fragmentTx1.CommitAllowingStateLoss();
			}
		}

		public override void OnBackPressed()
		{
			DashboardFragment dashboardFragment = (DashboardFragment)this.FragmentManager.FindFragmentByTag("main");
			// Both if-chains in this method run on the same press. Setting the home item fires
			// OnNavigationItemSelected, which replaces the content with a new dashboard.
			if(menu.SelectedItemId != Resource.Id.nav_home && !AnimeEpisodes.IsPlaying){
				menu.SelectedItemId = Resource.Id.nav_home;
			}
			else if(dashboardFragment != null && dashboardFragment.IsVisible){
				this.Finish();
			}

			// Pops only beyond the initial "main" entry, and resets AnimeEpisodes' static ids to
			// their "0"/"false" sentinels.
			if (FragmentManager.BackStackEntryCount > 1 && !ignore_history && !AnimeEpisodes.IsPlaying)
			{
				this.FragmentManager.PopBackStack();
				AnimeEpisodes.anime_id = "0";
				AnimeEpisodes.anime_title = "0";
				AnimeEpisodes.episode_id = "false";
				AnimeEpisodes.playing_episode_id = "false";
			}
			else if (AnimeEpisodes.IsPlaying)
			{
				stop_player();
			}
			else
			{
				this.Finish();
			}
		}
		public void stop_player()
		{
			
			// Leaves landscape if the fullscreen button had rotated the screen, clears the
			// fullscreen and keep-screen-on flags, and resets quality to "480" and position to 0.
			// The empty catch means a null static view can stop the reset part-way.
			try
			{
				if (AnimeEpisodes.IsPlaying)
				{
					if (AnimeEpisodes.IfOrientationButton)
					{
						if (this.Resources.Configuration.Orientation == Android.Content.Res.Orientation.Landscape)
						{
							AnimeEpisodes.exo_fullscreen.SetImageResource(Resource.Drawable.exo_styled_controls_fullscreen_enter);
							AnimeEpisodes.IfOrientationButton = false;
							RequestedOrientation = Android.Content.PM.ScreenOrientation.Portrait;
						}
					}
					Window.ClearFlags(WindowManagerFlags.Fullscreen);
					Window.ClearFlags(WindowManagerFlags.KeepScreenOn);
					AnimeEpisodes.player.Stop();
					AnimeEpisodes._videoPlayer.Visibility = ViewStates.Gone;
					menu.Visibility = ViewStates.Visible;
					AnimeEpisodes.CurrentQuality = "480";
					AnimeEpisodes.IsPlaying = false;
					SetTheme(Resource.Style.AppTheme_NoActionBar);
					AnimeEpisodes.currenttime = 0;
					AnimeEpisodes._player_btn_skip.Visibility = ViewStates.Gone;
				}
			}
			catch (Exception e)
			{

			}

		}

		/// <summary>
		/// Every tab change stops playback first. Returning true marks the item selected. Home
		/// replaces the content without a back stack entry, while the other tabs add one.
		/// </summary>
		public bool OnNavigationItemSelected(IMenuItem item)
		{
			stop_player();
			switch (item.ItemId)
			{
				case Resource.Id.nav_home:
					YandexMetrica.ReportEvent("Главная страница");
					CollectionFragment.ResetFilter();
					main_fragment = "main";
					Android.App.FragmentTransaction fragmentTx = this.FragmentManager.BeginTransaction();
					DashboardFragment dashboardFragment = new DashboardFragment();
					fragmentTx.Replace(Resource.Id.frameLayout, dashboardFragment);
					fragmentTx.Commit();
					break;
				case Resource.Id.nav_profile:
					YandexMetrica.ReportEvent("Каталог");
					// IsOnline runs synchronously here for up to its 2-second timeout and only
					// toggles the overlay; the catalog opens either way.
					if (!api.IsOnline())
					{
						no_internet_layout.Visibility = ViewStates.Visible;
					}
					else
					{
						no_internet_layout.Visibility = ViewStates.Gone;
					}
					main_fragment = "nav_profile";
					ignore_history = false;
					Android.App.FragmentTransaction fragmentTx1 = this.FragmentManager.BeginTransaction();
					CollectionFragment collectionFragment = new CollectionFragment();
					fragmentTx1.AddToBackStack("nav_collection");
					fragmentTx1.Replace(Resource.Id.frameLayout, collectionFragment);
					fragmentTx1.Commit();
					break;
				case Resource.Id.nav_settings:
					YandexMetrica.ReportEvent("Настройки");
					CollectionFragment.ResetFilter();
					main_fragment = "nav_settings";
					ignore_history = false;
					Android.App.FragmentTransaction fragmentTx2 = this.FragmentManager.BeginTransaction();
					SettingsFragment settingsFragment = new SettingsFragment();
					fragmentTx2.AddToBackStack("EpisodesNew");
					fragmentTx2.Replace(Resource.Id.frameLayout, settingsFragment);
					fragmentTx2.Commit();
					break;
				case Resource.Id.nav_schedule:
					YandexMetrica.ReportEvent("Расписание");
					CollectionFragment.ResetFilter();
					main_fragment = "nav_schedule";
					ignore_history = false;
					Android.App.FragmentTransaction fragmentTx3 = this.FragmentManager.BeginTransaction();
					ScheduleFragment scheduleFragment = new ScheduleFragment();
					fragmentTx3.AddToBackStack("ScheduleFragment");
					fragmentTx3.Replace(Resource.Id.frameLayout, scheduleFragment);
					fragmentTx3.Commit();
					break;
			}
			return true;
		}
		protected override void OnSaveInstanceState(Bundle outState)
		{
			// Pausing before the state save pairs with the resume in OnCreate.
			if (AnimeEpisodes.IsPlaying)
			{
				AnimeEpisodes.player.Pause();
			}
			base.OnSaveInstanceState(outState);

		}

		public bool IsPlayServicesAvailable()
		{
			int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(this);
			if (resultCode != ConnectionResult.Success)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Because the manifest attributes declare orientation changes, rotation arrives here
		/// instead of recreating the activity. During playback, portrait restores the menu and the
		/// normal window, and landscape hides the menu and goes fullscreen.
		/// </summary>
		public override void OnConfigurationChanged(Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
			if (newConfig.Orientation == Android.Content.Res.Orientation.Portrait)
			{
				if (AnimeEpisodes.IsPlaying)
				{
					AnimeEpisodes.exo_fullscreen.SetImageResource(Resource.Drawable.exo_styled_controls_fullscreen_enter);
					Window.ClearFlags(WindowManagerFlags.Fullscreen);
					SetTheme(Resource.Style.AppTheme_NoActionBar);
					menu.Visibility = ViewStates.Visible;
				}
			}
			else if (newConfig.Orientation == Android.Content.Res.Orientation.Landscape)
			{
				if (AnimeEpisodes.IsPlaying)
				{
					AnimeEpisodes.exo_fullscreen.SetImageResource(Resource.Drawable.exo_styled_controls_fullscreen_exit);
					Window.AddFlags(WindowManagerFlags.Fullscreen);
					SetTheme(Resource.Style.AppTheme_NoActionBar_Fullscreen);
					menu.Visibility = ViewStates.Gone;
				}
			}
		}
	}
}
