/*
 * Shows a list of SimilarAnimes entries as horizontal cards and reports which card was tapped.
 * OnCreateViewHolder inflates a card and builds a holder that finds its views once and turns taps
 * into adapter positions, which OnClick passes on through ItemClick. OnBindViewHolder splits each
 * title into a main name and a secondary label, shows or hides the year and type rows, and sets
 * the poster. The poster comes from a file in the app cache if one exists; otherwise it is
 * downloaded through a PicassoTarget, which saves it under the same file name so later binds find
 * it locally.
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
using System.Linq;
using Xamarin.Essentials;
using AndroidX.Core.Content;
using System.IO;
using CysaVel.Functions;
using static Xamarin.Essentials.Permissions;

namespace CysaVel
{
    /// <summary>
    /// Holds one card's views so binding does not search the layout again for every row.
    /// </summary>
    public class AnimeInfoSimilarRecyclerViewHolder : RecyclerView.ViewHolder
    {
        public TextView anime_title { get; private set; }
        public ImageView poster { get; private set; }
        public TextView seazon_text { get; private set; }
        public TextView year_text { get; private set; }
        public TextView type_text { get; private set; }
        public LinearLayout add_info_year { get; private set; }
        public LinearLayout add_info_type { get; private set; }

        /// <summary>
        /// The listener is the adapter's OnClick; the holder only reports a position and knows
        /// nothing about the data list.
        /// </summary>
        public AnimeInfoSimilarRecyclerViewHolder(View itemView, Action<int> listener) : base(itemView)
        {
            anime_title = itemView.FindViewById<TextView>(Resource.Id.episode_horisontal_label_epcount);
            poster = itemView.FindViewById<ImageView>(Resource.Id.animeinfo_similair_poster);
            seazon_text = itemView.FindViewById<TextView>(Resource.Id.animeinfo_similair_seazon);
            year_text = itemView.FindViewById<TextView>(Resource.Id.animeinfo_similair_year);
            type_text = itemView.FindViewById<TextView>(Resource.Id.animeinfo_similair_type);
            add_info_year = itemView.FindViewById<LinearLayout>(Resource.Id.add_info_year_layout);
            add_info_type = itemView.FindViewById<LinearLayout>(Resource.Id.add_info_type_layout);
            // LayoutPosition is read when the tap happens, not when the holder is built, so a
            // recycled holder reports the row it shows now.
            itemView.Click += (sender, e) => listener(base.LayoutPosition);
        }
    }

    public class AnimeInfoSimilarRecycler : RecyclerView.Adapter
    {
        public event EventHandler<int> ItemClick;
        /// <summary>
        /// Kept by reference, not copied; ItemCount reads its Count on each call, so the caller
        /// must notify the adapter after changing the list.
        /// </summary>
        private List<SimilarAnimes> _similar;

        FileCache _cache = new FileCache();

        public AnimeInfoSimilarRecycler(List<SimilarAnimes> similar)
        {
            _similar = similar;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as AnimeInfoSimilarRecyclerViewHolder;
            var item = _similar[position];

            // Padding is in pixels and is set again on every bind, so a recycled view cannot keep
            // padding from elsewhere.
            viewHolder.poster.SetPadding(8, 2, 8, 2);

            // Only the first matching rule applies. For "Name (Season 2)", Split gives "Name " and
            // "Season 2)", so the label is "Season 2" and the title keeps its trailing space; text
            // after a second "(" is dropped.
            if (item.title.Contains("("))
            { 
                viewHolder.seazon_text.Text = item.title.Split("(")[1].Replace(")", "");
                viewHolder.anime_title.Text = item.title.Split("(")[0].Replace(")", "");
            }
            else if (item.title.Contains(":"))
            {
                // For "Name: Part two", the title becomes "Name" and the label " Part two" with
                // its leading space; text after a second ':' is dropped.
                viewHolder.seazon_text.Text = item.title.Split(":")[1];
                viewHolder.anime_title.Text = item.title.Split(":")[0];
            }
            else if (item.title.Contains(" ONA"))
            {
                viewHolder.seazon_text.Text = "ONA";
                // Replace removes every " ONA" in the title, not only a trailing one.
                viewHolder.anime_title.Text = item.title.Replace(" ONA", "");
            }
            else if (item.title.Contains(" OVA"))
            {
                viewHolder.seazon_text.Text = "OVA";
                viewHolder.anime_title.Text = item.title.Replace(" OVA", "");
            }
            else if (item.title.Contains(" ОВА"))
            {
                // Matches the Cyrillic spelling; unlike the ONA and OVA branches, the label keeps
                // the leading space.
                viewHolder.seazon_text.Text = " ОВА";
                viewHolder.anime_title.Text = item.title.Replace(" ОВА", "");
            }
            else
            {
                // Titles with no bracket, colon or release-type suffix get a fixed first-season
                // label and are shown whole.
                viewHolder.seazon_text.Text = "первый сезон";
                viewHolder.anime_title.Text = item.title;
            }

            // Only an empty string hides the year row; every other value is written into the
            // localized template.
            if (item.year != "")
            {
                viewHolder.add_info_year.Visibility = ViewStates.Visible;
                // The string resource has a "$year" placeholder that is replaced with the item's
                // year.
                viewHolder.year_text.Text = viewHolder.ItemView.Context.Resources.GetString(Resource.String.anime_similar_year).Replace("$year", item.year);
            }
            else 
            {
                viewHolder.add_info_year.Visibility = ViewStates.Gone;
            }

            // The type row is hidden only when type is the string "0"; an empty type still shows
            // the row.
            if (item.type != "0")
            {
                viewHolder.add_info_type.Visibility = ViewStates.Visible;
                viewHolder.type_text.Text = item.type;
            }
            else
            {
                viewHolder.add_info_type.Visibility = ViewStates.Gone;
            }

            var filePath = System.IO.Path.Combine(FileSystem.CacheDirectory, item.poster.Split("/")[4]);

            // A cached file is loaded straight into the view; on a miss, the URL goes to a
            // PicassoTarget that displays the bitmap and then writes it to this same path.
            if (File.Exists(filePath))
                Picasso.Get().Load(new Java.IO.File(filePath)).Placeholder(Resource.Drawable.placeholder_user).Into(viewHolder.poster);
            else
                Picasso.Get().Load(item.poster).Placeholder(Resource.Drawable.placeholder_user).Into(
                    new PicassoTarget(viewHolder.poster, item.poster.Split("/")[4], "poster"));
        }

        /// <summary>
        /// attachToRoot is false because the RecyclerView attaches and detaches item views itself.
        /// </summary>
        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                        Inflate(Resource.Layout.anime_horisontal_similar, parent, false);
            AnimeInfoSimilarRecyclerViewHolder animeVH = new AnimeInfoSimilarRecyclerViewHolder(itemView, OnClick);
            return animeVH;
        }

        public override int ItemCount
        {
            get { return _similar.Count; }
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
