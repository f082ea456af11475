/*
 * Shows a broadcast schedule as a list of rows with an anime title and a time, and reports taps by
 * position. Each bind writes the two texts and then picks one of two color sets: white text on a
 * red tint when the entry's is_today equals 1, and black text on the accent2 tint in every other
 * case. Because both branches set all three colors, a recycled row never keeps the highlight from
 * an earlier entry. ScheduleCollection is the plain record behind each row; taps go from the
 * holder to OnClick and out through ItemClick.
 */
using Android.Content;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using Android.Widget;
using Square.Picasso;
using System;
using System.Collections.Generic;
using AndroidX.Core.Content;

namespace CysaVel
{
    /// <summary>
    /// Keeps the title, time and the layout whose background tint marks today's entries.
    /// </summary>
    public class ScheduleViewHolder : RecyclerView.ViewHolder
    {
        public TextView anime_text { get; private set; }
        public TextView anime_time { get; private set; }
        public LinearLayout titlelayout { get; private set; }


        public ScheduleViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            anime_text = itemView.FindViewById<TextView>(Resource.Id.anime_horizontal_title);
            anime_time = itemView.FindViewById<TextView>(Resource.Id.anime_horizontal_time);
            titlelayout = itemView.FindViewById<LinearLayout>(Resource.Id.titlelayout);
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }

    public class ScheduleAdapter : RecyclerView.Adapter
    {
        public event EventHandler<int> ItemClick;
        private List<ScheduleCollection> _schedule;

        public ScheduleAdapter(List<ScheduleCollection> schedule)
        {
            _schedule = schedule;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The item view's context is used to look up color resources, so no activity reference
            // is stored in the adapter.
            var context = holder.ItemView.Context;
            var viewHolder = holder as ScheduleViewHolder;
            var item = _schedule[position];
            viewHolder.anime_text.Text = item.AnimeTitle;
            viewHolder.anime_time.Text = item.AnimeTime;

            // Only the value 1 highlights; 0, 2 or any other number gets the normal colors.
            if (item.is_today == 1)
            {
                viewHolder.anime_text.SetTextColor(context.Resources.GetColorStateList(Resource.Color.white));
                viewHolder.titlelayout.BackgroundTintList = context.Resources.GetColorStateList(Resource.Color.red);
                viewHolder.anime_time.SetTextColor(context.Resources.GetColorStateList(Resource.Color.white));
            } 
            else
            {
                viewHolder.anime_text.SetTextColor(context.Resources.GetColorStateList(Resource.Color.black));
                viewHolder.titlelayout.BackgroundTintList = context.Resources.GetColorStateList(Resource.Color.accent2);
                viewHolder.anime_time.SetTextColor(context.Resources.GetColorStateList(Resource.Color.black));
            }
        }

        /// <summary>
        /// attachToRoot is false because the RecyclerView attaches item views itself.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.anime_horisontal_schedule_fb, parent, false);
            ScheduleViewHolder animeVH = new ScheduleViewHolder(itemView, OnClick);
            return animeVH;
        }

        /// <summary>
        /// Reads the live list Count, so the list must not change without a notify call.
        /// </summary>
        public override int ItemCount
        {
            get { return _schedule.Count; }
        }

        void OnClick(int position)
        {
            if (ItemClick != null)
                ItemClick(this, position);
        }
    }

    /// <summary>
    /// anime_id is not read by this adapter; is_today chooses the color set.
    /// </summary>
    public class ScheduleCollection
    {
        public string AnimeTitle { get; set; }
        public string AnimeTime { get; set; }
        public int anime_id { get; set; }
        public int is_today { get; set; }
    }
}
