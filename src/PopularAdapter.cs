/*
 * Binds popular-anime cards in a RecyclerView and relays taps. OnCreateViewHolder inflates the
 * same card layout as AnimesAdapter and hands the view holder OnClick, which raises ItemClick with
 * the position. OnBindViewHolder fills in the text fields, sets a transition name and chooses an
 * episode caption from two string resources. It then loads the poster from the cache directory
 * when a matching file exists, and otherwise from the URL through a PicassoTarget.
 */
using System.Collections.Generic;
using System.IO;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.Core.View;
using Java.IO;
using Square.Picasso;
using Xamarin.Essentials;
namespace CysaVel
{
    public class PopularAdapter : RecyclerView.Adapter
    {
        public event System.EventHandler<int> ItemClick;
        List<AnimePopular> _Popular;
        Functions.FileCache _cache = new Functions.FileCache();
        public PopularAdapter(List<AnimePopular> Popular)
        {
            _Popular = Popular;
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var VH = holder as PopularViewHolder;
            var animeItem = _Popular[position];

            VH.anime_horisontal_imgThumbnail.SetPadding(8, 2, 8, 2);

            VH.anime_horisontal_DisplayName.Text = animeItem.title;
            // Using the title as the transition name lets a shared-element transition find this
            // thumbnail.
            ViewCompat.SetTransitionName(VH.anime_horisontal_imgThumbnail, animeItem.title);
            VH.anime_horisontal_Categories.Text = animeItem.cats;
            VH.anime_horisontal_Description.Text = animeItem.description;
            VH.rating.Text = animeItem.rating;

            // A null or empty episode hides the whole episode info block.
            if (animeItem.episode == "" || animeItem.episode == null) {
                VH.add_info_episode.Visibility = ViewStates.Gone;
            }
            else
            {
                // This choice only picks the template; the actual episode value is substituted
                // after both branches.
                if (animeItem.episode.Contains("Фильм"))
                {
                    VH.episode_text.Text = VH.ItemView.Context.Resources.GetString(Resource.String.anime_item_episode_text2);
                }
                else
                {
                    VH.episode_text.Text = VH.ItemView.Context.Resources.GetString(Resource.String.anime_item_episode_text1);
                }
                VH.add_info_episode.Visibility = ViewStates.Visible;
                // Replaces the placeholder "$episode" in the chosen template; for example, episode
                // "5" turns "$episode" into "5".
                VH.episode_text.Text = VH.episode_text.Text.Replace("$episode", animeItem.episode);
            }

            // The file name is the index-4 segment of the poster URL split on '/'. There is no try
            // here, so a shorter URL throws out of OnBindViewHolder.
            string filename = System.IO.Path.Combine(FileSystem.CacheDirectory, animeItem.poster.Split("/")[4]);
            if (System.IO.File.Exists(filename))
            {
                Picasso.Get()
                .Load(new Java.IO.File(filename))
                .Placeholder(Resource.Drawable.item)
                .Into(VH.anime_horisontal_imgThumbnail);
            }
            else
            {
                Picasso.Get()
                .Load(animeItem.poster)
                .Placeholder(Resource.Drawable.item)
                .Into(new PicassoTarget(VH.anime_horisontal_imgThumbnail, animeItem.poster.Split("/")[4],"poster"));
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                       Inflate(Resource.Layout.items_cardview, parent, false);

            var VH = new PopularViewHolder(itemView, OnClick);
            return VH;
        }
        public override int ItemCount
        {
            get
            {
                return _Popular.Count;
            }
        }
        void OnClick(int position)
        {
            ItemClick?.Invoke(this, position);
        }
    }
}
