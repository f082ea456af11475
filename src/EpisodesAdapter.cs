/*
 * Binds NewEpisodes items to RecyclerView cards and relays taps. OnCreateViewHolder inflates a
 * card and gives its view holder the OnClick callback, which raises ItemClick with the tapped
 * position. OnBindViewHolder fills in the title, the episode counters, the watched marker and the
 * screenshot for a position.
 */
using System.Collections.Generic;
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Square.Picasso;

namespace CysaVel
{
    public class EpisodesAdapter : RecyclerView.Adapter
    {
        public event System.EventHandler<int> ItemClick;
        List<NewEpisodes> _episodes;
        public EpisodesAdapter(List<NewEpisodes> episodes)
        {
            _episodes = episodes;
        }
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewHolder = holder as EpisodesNewVerticalViewHolder;
            var animeItem =_episodes[position];
            viewHolder.episode_horisontal_imgThumbnail.SetPadding(8, 2, 8, 2);

            viewHolder.episode_horisontal_DisplayName.Text = animeItem.animeTitle;
            // ep_number is read as 'current/total': '3/12' puts '3' here and '12' below, and a
            // value without '/' makes the second index throw.
            viewHolder.episode_horisontal_label_epcount.Text = animeItem.ep_number.Split("/")[0];
            viewHolder.episode_horisontal_label_eptotal.Text = animeItem.ep_number.Split("/")[1];

            if (animeItem.is_saw == "Collapsed") { viewHolder.episode_horisontal_issaw.Visibility = ViewStates.Gone; }
            else { viewHolder.episode_horisontal_issaw.Visibility = ViewStates.Visible; }

            // Unlike the other adapters, this one loads the screenshot straight from its URL with
            // no cache-directory check.
            Picasso.Get()
.Load(animeItem.screenshot)
.Placeholder(Resource.Drawable.error_default)
.Into(viewHolder.episode_horisontal_imgThumbnail);


        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            View itemView = LayoutInflater.From(parent.Context).
                       Inflate(Resource.Layout.items_card_last_episodes, parent, false);

            var vh = new EpisodesNewVerticalViewHolder(itemView, OnClick);
            return vh;
        }
        public override int ItemCount
        {
            get
            {
                return _episodes.Count;
            }
        }
        void OnClick(int position)
        {
            // With no subscribers, the null-conditional call does nothing.
            ItemClick?.Invoke(this, position);
        }
    }
}
