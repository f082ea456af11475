/*
 * Shows AnimeToday entries as a row of poster cards with titles and reports taps by position. Each
 * bind sets the title and loads the poster from the app cache if the file exists; otherwise it
 * downloads the poster through a PicassoTarget, which saves it in the cache for later binds. Taps
 * travel from the holder's click handler to OnClick and then out through ItemClick.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Text;
using AndroidX.Core.View;
using Java.Nio.FileNio.Attributes;
using Square.Picasso;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using AndroidX.Core.Content;
using System.IO;
using CysaVel.Functions;
using static Xamarin.Essentials.Permissions;

namespace CysaVel
{
    /// <summary>
    /// Finds the title and poster views once per card; taps report the holder's current
    /// LayoutPosition.
    /// </summary>
    public class AnimeTodayViewHolder : RecyclerView.ViewHolder
    {
        public TextView title { get; private set; }
        public ImageView imgThumbail { get; private set; }

        public AnimeTodayViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            title = itemView.FindViewById<TextView>(Resource.Id.episode_horisontal_label_epcount);
            imgThumbail = itemView.FindViewById<ImageView>(Resource.Id.anime_horisontal_imgThumbnail);
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }

    public class AnimesTodayAdapter : RecyclerView.Adapter
    {
        public event EventHandler<int> ItemClick;
        /// <summary>
        /// Held by reference; ItemCount reads the live Count, so changes must be followed by a
        /// notify call.
        /// </summary>
        private List<AnimeToday> _today;

        FileCache _cache = new FileCache();

        public AnimesTodayAdapter(List<AnimeToday> today)
        {
            _today = today;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as AnimeTodayViewHolder;
            var item = _today[position];

            viewHolder.title.Text = item.title;

            var filePath = System.IO.Path.Combine(FileSystem.CacheDirectory, item.poster.Split("/")[4]);

            // Cache hit: load the local file. Miss: download, show, and save through PicassoTarget
            // under the same name.
            if (File.Exists(filePath))
                Picasso.Get().Load(new Java.IO.File(filePath)).Placeholder(Resource.Drawable.placeholder_user).Into(viewHolder.imgThumbail);
            else
                Picasso.Get().Load(item.poster).Placeholder(Resource.Drawable.placeholder_user).Into(
                    new PicassoTarget(viewHolder.imgThumbail, item.poster.Split("/")[4], "poster"));
        }

        /// <summary>
        /// Reuses the schedule card layout; attachToRoot is false because the RecyclerView attaches
        /// item views itself.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.anime_horisontal_schedule, parent, false);
            AnimeTodayViewHolder animeVH = new AnimeTodayViewHolder(itemView, OnClick);
            return animeVH;
        }

        public override int ItemCount
        {
            get { return _today.Count; }
        }

        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }
    }

    /// <summary>
    /// Plain data record; only title and poster are read by this adapter.
    /// </summary>
    public class AnimeToday
    {
        public string title { get; set; }
        public string poster { get; set; }
        public string id { get; set; }
        public string is_updated { get; set; }
    }
}
