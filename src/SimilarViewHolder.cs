/*
 * Holds the views of one similar-anime card: title, poster, year, type and episode count. The
 * constructor finds each view once by resource id and sends a tap to the listener with the card's
 * current layout position.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Nio.FileNio.Attributes;
using Square.Picasso;
using System;
using Xamarin.Essentials;
using AndroidX.Core.Content;
using CysaVel.Functions;

namespace CysaVel
{
    public class SimilarViewHolder : RecyclerView.ViewHolder
    {
        public TextView tvDisplayName { get; private set; }
        public ImageView imgThumbail { get; private set; }
        public TextView tvYear { get; private set; }
        public TextView AnimeType { get; private set; }
        public TextView AnimeEpisodes { get; private set; }

        /// <summary>
        /// The property named AnimeEpisodes is a TextView here and is distinct from the
        /// AnimeEpisodes type the player code refers to.
        /// </summary>
        public SimilarViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            tvDisplayName = itemView.FindViewById<TextView>(Resource.Id.anime_horizontal_title);
            imgThumbail = itemView.FindViewById<ImageView>(Resource.Id.anime_horizontal_imageView);
            tvYear = itemView.FindViewById<TextView>(Resource.Id.anime_horizontal_year);
            AnimeType = itemView.FindViewById<TextView>(Resource.Id.anime_horizontal_type);
            AnimeEpisodes = itemView.FindViewById<TextView>(Resource.Id.anime_horizontal_episodes);
            // LayoutPosition is read at tap time, so it stays correct after recycling.
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }
}
