/*
 * Holds the views of one vertical episode card: a watched marker, a screenshot, the anime title,
 * and two episode text fields. The constructor finds each view once by resource id and hooks the
 * card's click to the listener, which receives the card's current layout position so the adapter
 * can map it to its data.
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
using Xamarin.Essentials;
using AndroidX.Core.Content;

namespace CysaVel
{
    public class EpisodesNewVerticalViewHolder : RecyclerView.ViewHolder
    {
        public TextView episode_horisontal_issaw { get; private set; }
        public ImageView episode_horisontal_imgThumbnail { get; private set; }
        public TextView episode_horisontal_DisplayName { get; private set; }
        public TextView episode_horisontal_label_epcount { get; private set; }
        public TextView episode_horisontal_label_eptotal { get; private set; }

        /// <summary>
        /// The listener is expected to be the adapter's click handler; the holder passes only the
        /// position.
        /// </summary>
        public EpisodesNewVerticalViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            episode_horisontal_issaw = itemView.FindViewById<TextView>(Resource.Id.vertical_isSaw);
            episode_horisontal_imgThumbnail = itemView.FindViewById<ImageView>(Resource.Id.episodes_horizontal_screenshot);
            episode_horisontal_DisplayName = itemView.FindViewById<TextView>(Resource.Id.anime_horizontal_title);
            episode_horisontal_label_epcount = itemView.FindViewById<TextView>(Resource.Id.vertical_episodestext);
            episode_horisontal_label_eptotal = itemView.FindViewById<TextView>(Resource.Id.vertical_episodes);
            // LayoutPosition is read at tap time, so it stays correct after the holder is recycled
            // to another row.
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }

}
