/*
 * Fills list rows with an episode's title, watched marker and screenshot from a list kept by
 * reference. GetView reuses a recycled row when one is given, then loads the screenshot from the
 * cache directory if a file of the derived name exists, otherwise from its URL into a
 * PicassoTarget. Count, the indexer and GetView all read that same list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.Content;
using Android.Views;
using Android.Widget;
using Xamarin.Essentials;
using Java.IO;
using Square.Picasso;

namespace CysaVel
{


    public class AnimeEpisodesAdapter : BaseAdapter<AnimeEpisodesCollection>
    {
        private readonly List<AnimeEpisodesCollection> _episodes;
        private readonly Context _context;
        Functions.FileCache _cache = new Functions.FileCache();
        public AnimeEpisodesAdapter(Context context, List<AnimeEpisodesCollection> episodes)
        {
            this._context = context; _episodes = episodes;
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            try
            {
                AnimeEpisodesCollection episode = _episodes[position];
                View row = convertView ?? LayoutInflater.From(_context).Inflate(Resource.Layout.items_cardview_episodes, parent, false);
                TextView episodeTitle = row.FindViewById<TextView>(Resource.Id.episode_text);
                ImageView pePoster = row.FindViewById<ImageView>(Resource.Id.episode_img);
                ImageView isSawed = row.FindViewById<ImageView>(Resource.Id.episode_issawed);
                episodeTitle.Text = episode.episodeTitle.Replace(" серия", "");

                // Only the exact string "Collapsed" hides the marker; any other value, null
                // included, shows it.
                if(episode.is_saw== "Collapsed") { isSawed.Visibility = ViewStates.Gone; }
                else { isSawed.Visibility = ViewStates.Visible; }

                string screenshotFilename = System.IO.Path.Combine(FileSystem.CacheDirectory, episode.screenshot.Split("/")[4]);
                if (System.IO.File.Exists(screenshotFilename))
                {
                    Picasso.Get()
                   .Load(new Java.IO.File(screenshotFilename))
                   .Placeholder(Resource.Drawable.error_default)
                   .Into(pePoster);
                }
                else
                {
                    Picasso.Get()
                    .Load(episode.screenshot)
                    .Placeholder(Resource.Drawable.error_default)
                    .Into(new PicassoTarget(pePoster, episode.screenshot.Split("/")[4], "screenshot"));
                }

                return row;
            }
            catch (System.Exception e) { System.Console.WriteLine("Data adapter: " + e);return null; }
        }
        public override long GetItemId(int position)
        {
            // Ids are just positions, so they change when items are inserted or removed.
            return position;
        }

        public override int Count
        {
            get { return _episodes.Count; }
        }

        public override AnimeEpisodesCollection this[int position]
        {
            get { return _episodes[position]; }
        }
    }
}
