/*
 * Fetches one catalog page from the API, parses its JSON and appends the titles to the Anime list,
 * which feeds the adapter of CollectionFragment. The "information" block sets the poster URL
 * prefix and the fragment's page limit. The "data" block adds the items. The method then refreshes
 * the fragment's static views and resets the flags that callers check before asking for more.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Preferences;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CysaVel.Fragments;
using CysaVel.Functions;
using Com.Yandex.Metrica;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace CysaVel
{
    public class AnimesLoader
    {
        public List<AnimePopular> Anime { get; private set; }

        /// <summary>
        /// Prefix from the last "information" block; it persists between calls and is prepended to
        /// each poster path.
        /// </summary>
        private string poster_link;
        api_class api = new api_class();
        WebClient client = new WebClient();
        public ISharedPreferences _settings;


        public AnimesLoader()
        {
            Anime = new List<AnimePopular>();
            _settings = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
        }

        public bool CanLoadMoreItems { get; private set; }
        public bool IsBusy { get; set; }
        /// <summary>
        /// Set to the count of items loaded so far, not a page number: after two pages of 20 it is
        /// 40.
        /// </summary>
        public int CurrentPageValue { get; set; }

        /// <summary>
        /// Callers cannot await this async void method, so IsBusy marks a load in progress. Only
        /// query is URL-encoded; the other values go into the URL as given.
        /// </summary>
        public async void LoadMoreAnimeItems(int page, string category = "", string genre = "", string year = "", string query = "", string token = "")
        {
            IsBusy = true;

            string jsonString = await api.GetAsync(api.GetApiDomain() + "/catalog?page=" + page.ToString() + "&type=" + category + "&year=" + year + "&genre=" + genre + "&token=" + token + "&query=" + WebUtility.UrlEncode(query));

            try
            {
                JObject ser = JObject.Parse(jsonString);
                List<JToken> data = ser.Children().ToList();
                // JObject keeps document order, so the new prefix applies only if "information"
                // comes before "data"; otherwise the previous call's prefix is used, or none on
                // the first call.
                foreach (JProperty item in data)
                {
                    item.CreateReader();
                    switch (item.Name)
                    {
                        // количество контента всего
                        case "information":
                            foreach (JObject anime_info in item.Values())
                            {
                                int animes_count = (int)anime_info["counter"];
                                poster_link = (string)anime_info["image_link"];

                                Fragments.CollectionFragment.max_page = (int)anime_info["pages"];
                            }
                            break;
                        // перечень тайтлов
                        case "data":
                            foreach (JObject anime_info in item.Values())
                            {
                                // Items are appended and never cleared here, so results accumulate
                                // across pages.
                                Anime.Add(new AnimePopular
                                {
                                    title = (string)anime_info["title"],
                                    poster = poster_link + (string)anime_info["poster"],
                                    id = (string)anime_info["anime_id"],
                                    day_of_week = (string)anime_info["day_of_week"],
                                    description = (string)anime_info["description"],
                                    cats = (string)anime_info["cats"],
                                    rating = (string)anime_info["rating"]
                                });
                            }
                            break;
                    }
                }
                // The count is cumulative, so the empty-result view shows only while no page has
                // yielded any item.
                if (Anime.Count > 0)
                {
                    CollectionFragment._NoSearchResult.Visibility = Android.Views.ViewStates.Gone;
                }
                else
                {
                    CollectionFragment._NoSearchResult.Visibility = Android.Views.ViewStates.Visible;
                }
                // When the load starts on the UI thread, the await resumes there, where these view
                // updates run.
                CollectionFragment._AnimesAdapter.NotifyDataSetChanged();
                CollectionFragment.UpdateUiElements();
            }
            catch (Exception ex)
            {
                // Parse and UI failures are reported by message only; the flags below are still
                // reset.
                YandexMetrica.ReportError("Data loader", ex.Message);
            }

            CanLoadMoreItems = true;
            CurrentPageValue = Anime.Count;
            IsBusy = false;
        }
    }
}
