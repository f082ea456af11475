/*
 * Wraps the app's HTTP access: two GET helpers that return the response body, or "" on any failure
 * (one with a 1-second timeout); a blocking reachability check against the API root; and base-URL
 * lookup. Small helpers build on these, marking an episode watched and loading anime data, and one
 * picks a day-count word form. Callers use "" as the failure signal instead of exceptions.
 */
using Android.App;
using Android.Widget;
using System;
using Android.Content;
using Android.Preferences;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using System.Security;
using System.Net.Http.Headers;
using Android.Content.Res;
using Firebase.Iid;
using Xamarin.Essentials;
using CysaVel.Functions;
using Android.OS;

namespace CysaVel.Functions
{
    class api_class
    {
		bool isonline = false;
		/// <summary>
		/// Read at construction, so Application.Context must already exist when an api_class is
		/// created.
		/// </summary>
		public ISharedPreferences _settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);

		public async Task<string> GetAsync(string uri)
		{
			string responseBody = "";
			try
			{
				HttpClient httpClient = new HttpClient();
				// EnsureSuccessStatusCode turns a non-2xx status into an exception, which is
				// caught, so error statuses also yield "".
				var response = (await httpClient.GetAsync(uri)).EnsureSuccessStatusCode();
				responseBody = await response.Content.ReadAsStringAsync();
			}
			catch (Exception ex)
			{
				Console.WriteLine("Main Activity: " + ex);
			}
			return responseBody;
		}

		public async Task<string> GetAsync_NoSplash(string uri)
		{
			string responseBody = "";
			try
			{
				HttpClient httpClient = new HttpClient();
				// The 1-second limit covers the whole request, and slower replies come back as "".
				httpClient.Timeout = TimeSpan.FromSeconds(1);
				var response = (await httpClient.GetAsync(uri)).EnsureSuccessStatusCode();
				responseBody = await response.Content.ReadAsStringAsync();
			}
			catch (Exception ex)
			{
				Console.WriteLine("GetAsync_NoSplash: " + ex);
			}
			return responseBody;
		}

		public string GetApiDomain()
		{
			// The API_DOMAIN environment variable overrides the default base. Paths are appended
			// to it, and IsOnline strips "/android" to reach the root.
			string api_domain = System.Environment.GetEnvironmentVariable("API_DOMAIN") ?? "https://api.media-portal.example/android";
			return api_domain;
		}

		public static void InitiateSSLTrust()
		{
			try
			{
				System.Net.ServicePointManager.ServerCertificateValidationCallback =
					delegate (
						object sender,
						System.Security.Cryptography.X509Certificates.X509Certificate certificate,
						System.Security.Cryptography.X509Certificates.X509Chain chain,
						System.Net.Security.SslPolicyErrors sslPolicyErrors)
					{
						return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
					};
			}
			catch (Exception e)
			{
				Console.WriteLine("Main Activity: " + e);
			}
		}

		public async Task MakeSaw(string anime_id, string episode_id)
		{
			// Preferences are reloaded on each call, and the login is appended only when one is
			// stored.
			_settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
			var user = _settings.GetString("user_login", "");

			if(user == "")
			{
				await GetAsync(GetApiDomain() + ".php?module=user&action=add_saw_anime&anime_id=" + anime_id + "&episode_id=" + episode_id);
			}
			else
			{
				await GetAsync(GetApiDomain() + ".php?module=user&action=add_saw_anime&anime_id=" + anime_id + "&episode_id=" + episode_id + "&user="+user);
			}
		}


		/// <summary>
		/// Expects a decimal integer string, since Int32.Parse throws on other text. Below 10 each
		/// digit maps directly. Otherwise a tens digit of 1 picks the plural form, and anything
		/// else goes by the last digit: "21" gets the form for 1, "34" the form for 2 to 4, and
		/// "112" gets the plural because 112 % 100 / 10 == 1. A negative value such as "-5" matches
		/// no case and returns "".
		/// </summary>
		public string Day_sklon(string days)
		{
			string day_sk_anime = "";
			if (Int32.Parse(days) < 10) {
				switch (days)
				{
					case "0":
						day_sk_anime = "дней"; break;
					case "1":
						day_sk_anime = "день"; break;
					case "2":
						day_sk_anime = "дня"; break;
					case "3":
						day_sk_anime = "дня"; break;
					case "4":
						day_sk_anime = "дня"; break;
					case "5":
						day_sk_anime = "дней"; break;
					case "6":
						day_sk_anime = "дней"; break;
					case "7":
						day_sk_anime = "дней"; break;
					case "8":
						day_sk_anime = "дней"; break;
					case "9":
						day_sk_anime = "дней"; break;
				}
			}
			else if (Int32.Parse(days) % 100 / 10 == 1)
				day_sk_anime = "дней";
			else if (days.EndsWith("0"))
				day_sk_anime = "дней";
			else if (days.EndsWith("1"))
				day_sk_anime = "день";
			else if (days.EndsWith("2"))
				day_sk_anime = "дня";
			else if (days.EndsWith("3"))
				day_sk_anime = "дня";
			else if (days.EndsWith("4"))
				day_sk_anime = "дня";
			else if (days.EndsWith("5"))
				day_sk_anime = "дней";
			else if (days.EndsWith("6"))
				day_sk_anime = "дней";
			else if (days.EndsWith("7"))
				day_sk_anime = "дней";
			else if (days.EndsWith("8"))
				day_sk_anime = "дней";
			else if (days.EndsWith("9"))
				day_sk_anime = "дней";

			return day_sk_anime;
		}
		public bool IsOnline()
		{
			string Status = "FAIL";
			try {
				HttpClient client = new HttpClient {
					Timeout = TimeSpan.FromSeconds(2),
				};
				// Blocks the calling thread on .Result for up to the 2-second timeout. Status
				// holds the enum name, so only 200 ("OK") counts as online; for example, 204 gives
				// "NoContent" and returns false.
				HttpResponseMessage response = client.GetAsync(GetApiDomain().Replace("/android", "")).Result;
				Status = response.StatusCode.ToString();
			}
			catch (Exception ex) {
				Status = "FAIL";
				isonline = false;
			}

			if(Status == "OK")
			{
				isonline = true;
			}
			else
			{
				isonline = false;
			}

			return isonline;
		}

		/// <summary>
		/// Uses the token-specific URL when signed in. It returns "" on failure or after one
		/// second.
		/// </summary>
		public async Task<string> LoadAnimeData(string anime_id)
		{
			string JsonData;
			if (_settings.GetString("registred_token", "") != "")
			{
				JsonData = await GetAsync_NoSplash(GetApiDomain() + "/anime_info/" + anime_id + "/" + _settings.GetString("registred_token", ""));
			}
			else
			{
				JsonData = await GetAsync_NoSplash(GetApiDomain() + "/anime_info/" + anime_id);
			}
			return JsonData;
		}

	}
}
