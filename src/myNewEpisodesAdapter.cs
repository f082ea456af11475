/*
 * Shows newly released episodes as horizontal cards and reports which card was tapped. Each bind
 * sets the anime title, episode number and view count, hides the watched marker, and loads the
 * screenshot from its URL with Picasso using a fixed placeholder. Unlike the poster adapters, it
 * does no local file caching and uses no PicassoTarget, so any caching is left to Picasso itself.
 * Taps travel from the holder to OnClick and out through ItemClick.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using System;
using System.Collections.Generic;

namespace CysaVel
{
    /// <summary>
    /// Finds each card view once by resource id; a tap reports the holder's position at the moment
    /// of the tap.
    /// </summary>
    public class EpisodesNewHorisontalViewHolder : RecyclerView.ViewHolder
    {
        public TextView Episodes { get; private set; }
        public ImageView imgThumbnail { get; private set; }
        public TextView AnimeTitle { get; private set; }
        public TextView IsSaw { get; private set; }
        public TextView Views { get; private set; }

        public EpisodesNewHorisontalViewHolder(View itemView, Action<int> listener) : base(itemView)
        {

            Episodes = itemView.FindViewById<TextView>(Resource.Id.vertical_episodestext);
            imgThumbnail = itemView.FindViewById<ImageView>(Resource.Id.episodes_horizontal_screenshot);
            AnimeTitle = itemView.FindViewById<TextView>(Resource.Id.anime_horizontal_title);
            IsSaw = itemView.FindViewById<TextView>(Resource.Id.vertical_isSaw);
            Views = itemView.FindViewById<TextView>(Resource.Id.episodes_horizontal_views);
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }

    public class myNewEpisodesAdapter : RecyclerView.Adapter
    {
        public event EventHandler<int> ItemClick;
        private List<NewEpisodes> _episodes;

        public myNewEpisodesAdapter(List<NewEpisodes> episodes)
        {
            _episodes = episodes;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as EpisodesNewHorisontalViewHolder;
            var item = _episodes[position];

            // Padding is in pixels and is set again on every bind, matching the poster cards of
            // the similar-anime list.
            viewHolder.imgThumbnail.SetPadding(8, 2, 8, 2);

            viewHolder.AnimeTitle.Text = item.animeTitle;
            viewHolder.Episodes.Text = item.ep_number;
            viewHolder.Views.Text = item.views;
            // Hidden on every bind, so this list never shows the watched marker even on recycled
            // views.
            viewHolder.IsSaw.Visibility = ViewStates.Gone;

            // The URL goes straight to Picasso; the kawaii drawable shows until it loads.
            Picasso.Get().Load(item.screenshot).Placeholder(Resource.Drawable.kawaii).Into(viewHolder.imgThumbnail);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Uses the episode_horisontal layout; attachToRoot is false because the RecyclerView
            // attaches item views itself.
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.episode_horisontal, parent, false);
            EpisodesNewHorisontalViewHolder animeVH = new EpisodesNewHorisontalViewHolder(itemView, OnClick);
            return animeVH;
        }

        public override int ItemCount
        {
            get { return _episodes.Count; }
        }

        /// <summary>
        /// With no subscribers the tap is ignored.
        /// </summary>
        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }
    }
}
