/*
 * Serves as the launcher screen. On each resume it shows a splash layout and runs Startup on a
 * background task. Startup creates notification channels, caches the dashboard JSON, refreshes the
 * schedule cache at most once per UTC day, stores the user's status flags in shared preferences
 * and reports the push token. It then opens MainActivity, passing along any anime id taken from
 * the launch intent's extras or link. Most steps sit in empty catch blocks, and the HTTP helpers
 * return "" on failure, so a failed step still lets the later steps and the navigation run.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Preferences;
using Android.Views;
using Android.Widget;
using CysaVel.Functions;
using Firebase.Iid;
using Firebase.Messaging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Square.Picasso;

namespace CysaVel
{
	/// <summary>
	/// NoHistory keeps this screen off the back stack, so Back from MainActivity does not return
	/// here. The filters accept VIEW links with the custom scheme and the "open_anime" action.
	/// Orientation and screen-size changes are handled in place instead of recreating the activity.
	/// </summary>
	[Activity(Theme = "@style/AppTheme.NoActionBarSplash", MainLauncher = true, NoHistory = true, ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    [IntentFilter(new[] { Intent.ActionView },
        Categories = new[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "cyvolin")]
    [IntentFilter(new[] { "open_anime" }, Categories = new[] { Intent.CategoryDefault})]
    public class SplashScreen : Activity
	{

		api_class  api= new api_class();
		public ISharedPreferences _settings;
		// Captured once, at construction, as UTC midnight. Its dd-MM-yyyy text is the once-per-day
		// key for the schedule refresh.
		DateTime dateTime = DateTime.UtcNow.Date;
		FileCache _cache = new FileCache();
		// Shared by the dashboard and schedule steps. An empty value means the request failed,
		// since the api helpers return "" on any error.
		string jsonString = "";
		private string _profile_response;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			Window.SetStatusBarColor(Resources.GetColor(Resource.Color.github_greenz));
		}

		protected override void OnResume()
		{
			base.OnResume();
			SetTheme(Resource.Style.AppTheme_NoActionBar_Fullscreen);
			SetContentView(Resource.Layout.splash_screen);
			// Startup is async void, so this task finishes at Startup's first incomplete await,
			// not when startup work ends. Running it off the UI thread keeps IsOnline's blocking
			// call away from the UI thread.
			Task mywork = new Task(() => {
				Startup();
			});
			mywork.Start();
		}

		async void Startup()
		{
			CreateNotificationChannel();
			_settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
			// A single editor serves every region below, and each Apply commits whatever has been
			// put so far.
			ISharedPreferencesEditor setedit = _settings.Edit();
			try
			{
				if (api.IsOnline())
				{
					// A stored token selects the user-specific dashboard URL.
					if (_settings.GetString("registred_token", "") != "")
					{
						jsonString = await api.GetAsync(api.GetApiDomain() + "/dashboard/" + _settings.GetString("registred_token", ""));
					}
					else
					{
						jsonString = await api.GetAsync(api.GetApiDomain() + "/dashboard");
					}
					// The cache is replaced only on a non-empty response, so a failed or offline
					// fetch keeps the previous dashboard file.
					if (jsonString != "")
					{
						setedit.Apply();
						_cache.RemoveFromCache("Dashboard");
						_cache.SaveToCache(jsonString, "Dashboard");
					}
				}
			}
			catch (Exception ex) { }

			#region Schedule
			try
			{
				// The non-short-circuit & evaluates all three operands, so IsOnline makes its
				// network call even when the date already matches. Refresh happens here when the
				// stamp is not today's and a cached file exists.
				if (_settings.GetString("schedule_last_update", "") != dateTime.ToString("dd-MM-yyyy") & _cache.CheckCacheExists("Schedule") & api.IsOnline())
				{
					jsonString = await api.GetAsync_NoSplash(api.GetApiDomain() + "/schedule");
					if (jsonString != "")
					{
						// The old file is removed only after a non-empty response, so a failed
						// refresh leaves the older schedule in place.
						_cache.RemoveFromCache("Schedule");
						// The date stamp is written only on success, so a failed fetch is retried
						// on the next launch.
						setedit.PutString("schedule_last_update", dateTime.ToString("dd-MM-yyyy"));
						setedit.Apply();
						_cache.SaveToCache(jsonString, "Schedule");
					}
				}
				else if (_cache.LoadFromCache("Schedule").Length == 0 & api.IsOnline())
				{
					_cache.RemoveFromCache("Schedule");
					jsonString = await api.GetAsync_NoSplash(api.GetApiDomain() + "/schedule");
					if (jsonString != "")
					{
						setedit.PutString("schedule_last_update", dateTime.ToString("dd-MM-yyyy"));
						setedit.Apply();
						_cache.SaveToCache(jsonString, "Schedule");
					}
				}
				else if (!api.IsOnline() & _cache.LoadFromCache("Schedule").Length == 0)
				{
					_cache.RemoveFromCache("Schedule");
				}
			}
			catch (Exception ex)
			{
				
			}
			#endregion
			#region User Status

			try {
				if (_settings.GetString("registred_token", "") != "" & api.IsOnline())
				{
					// Sends the stored token and the Firebase device token. An empty or non-JSON
					// reply makes Parse throw, and the catch below leaves the preferences
					// unchanged.
					_profile_response = await api.GetAsync_NoSplash(api.GetApiDomain() + ".php?module=user_profile&action=get_info&token=" + _settings.GetString("registred_token", "") + "&device_token=" + FirebaseInstanceId.Instance.Token);
					JObject js = JObject.Parse(_profile_response);
					var jTokens = js.Children().ToList();
					foreach (JProperty token in jTokens)
					{
						token.CreateReader();

						switch (token.Name)
						{
							case "data":
								// Each object under "data" overwrites both keys, so with several
								// objects the last one wins.
								foreach (JObject item in token.Values())
								{
									setedit.PutString("user_status", (string)item["status"]);
									setedit.PutString("enable_notification", (string)item["enable_notification"]);
								}
								break;
						}
					}
					setedit.Apply();
				}
				else if (_settings.GetString("registred_token", "") != "" & !api.IsOnline())
				{
					// When offline with a token, the status falls back to "user" so later screens
					// still find a value.
					setedit.PutString("user_status", "user");
					setedit.Apply();
				}
			}
			catch (Exception ex) { }
			#endregion
			#region Services
			if (_settings.GetString("registred_token", "") != "")
			{
				// Runs on every startup while signed in. It has no try, relying on
				// GetAsync_NoSplash to swallow HTTP failures.
				await api.GetAsync_NoSplash(api.GetApiDomain() + "/update_android_token/" + _settings.GetString("registred_token", "") + "/" + FirebaseInstanceId.Instance.Token);
			}
			#endregion

			#region OpenFromIntent

			// The extras are checked first, but any data string overrides them: a link matching
			// neither pattern clears even an extra-supplied id.
			string anime_id = "";
			if (Intent.Extras != null)
			{
				if (Intent.Extras.ContainsKey("open_anime"))
				{
					anime_id = Intent.Extras.GetString("open_anime");
				}
			}

			if (Intent.DataString != null)
			{
				if (Intent.DataString.Contains("watch.media-portal.example"))
				{
					anime_id = Intent.DataString.Split("/")[3];
				}
				else if (Intent.DataString.Contains("cyvolin://"))
				{
					// Takes the text between the first and second '='. For example "...?id=42"
					// yields "42".
					anime_id = Intent.DataString.Split("=")[1];
				}
				else
				{
					anime_id = "";
				}
			}

			if(anime_id != "")
			{
				// Clears the link from this activity's intent, so a later Startup run does not
				// parse it again.
				Intent.SetData(null);
				Intent AnimeIntent = new Intent(this, typeof(MainActivity));
				AnimeIntent.PutExtra("anime_id", anime_id);
				this.StartActivity(AnimeIntent);
			}
			else
			{
				this.StartActivity(new Intent(Application.Context, typeof(MainActivity)));
			}

			#endregion

		}


		// Channel ids "NewEpisodes" and "AuthCodes" must match the ids used when posting
		// notifications. Creating an existing channel again does not reset the user's settings for
		// it.
		void CreateNotificationChannel()
		{
			if (Build.VERSION.SdkInt < BuildVersionCodes.O)
			{
				// Notification channels are new in API 26 (and not a part of the
				// support library). There is no need to create a notification
				// channel on older versions of Android.
				return;
			}

			var name = Resources.GetString(Resource.String.channel_name);
			var description = GetString(Resource.String.channel_description);
			var channel = new NotificationChannel("NewEpisodes", name, NotificationImportance.Default)
			{
				Description = description
			};

			var notificationManager = (NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
			notificationManager.CreateNotificationChannel(channel);

			name = Resources.GetString(Resource.String.channel_auth_codes_name);
			description = GetString(Resource.String.channel_auth_codes_description);
			channel = new NotificationChannel("AuthCodes", name, NotificationImportance.Max)
			{
				Description = description
			};

			notificationManager = (NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
			notificationManager.CreateNotificationChannel(channel);
		}
	}
}
