/*
 * Holds the views of one card in the popular list: title, poster, categories, description, rating,
 * an episode count and the row that contains it. The constructor finds each view once by resource
 * id and hooks the card's click to the listener with the card's current layout position, so a
 * parent adapter can fill the views and map taps to its data.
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
using CysaVel.Fragments;
using AndroidX.Core.View;

namespace CysaVel
{
    public class PopularViewHolder : RecyclerView.ViewHolder
    {
        public TextView anime_horisontal_DisplayName { get; private set; }
        public ImageView anime_horisontal_imgThumbnail { get; private set; }
        public TextView anime_horisontal_Categories { get; private set; }
        public TextView anime_horisontal_Description { get; private set; }
        public TextView rating { get; private set; }
        public RelativeLayout ItemAnimeFull { get; private set; }
        public TextView episode_text { get; private set; }
        public LinearLayout add_info_episode { get; private set; }

        /// <summary>
        /// The listener receives only a position; looking up the data is left to whoever supplied
        /// it.
        /// </summary>
        public PopularViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            anime_horisontal_DisplayName = itemView.FindViewById<TextView>(Resource.Id.anime_horizontal_title);
            anime_horisontal_imgThumbnail = itemView.FindViewById<ImageView>(Resource.Id.anime_horizontal_imageView);
            anime_horisontal_Categories = itemView.FindViewById<TextView>(Resource.Id.anime_horizontal_catagories);
            anime_horisontal_Description = itemView.FindViewById<TextView>(Resource.Id.anime_horizontal_description);
            // The episode row is kept separately from the episode text so a binder can hide the
            // whole row and not just its text.
            add_info_episode = itemView.FindViewById<LinearLayout>(Resource.Id.add_info_video_layout);
            rating = itemView.FindViewById<TextView>(Resource.Id.anime_rating);
            episode_text = itemView.FindViewById<TextView>(Resource.Id.vertical_episodes);

            // LayoutPosition is read when the tap occurs, so recycling does not make it stale.
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }
}
