/*
 * Backs a list view with anime cards, reading items straight from an AnimesLoader's Anime
 * collection on every call instead of keeping its own list. GetView reuses a recycled row or
 * inflates a card and fills in the title, categories, description and rating. It then loads the
 * poster from the cache directory when a file named after the URL's fifth segment exists, and
 * otherwise from the URL through a PicassoTarget labelled "poster". Count, the indexer and GetView
 * all index the same loader collection, so they stay in step.
 */
using System;
using System.IO;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Java.IO;
using Square.Picasso;
using Xamarin.Essentials;

namespace CysaVel
{
    public class AnimesAdapter : BaseAdapter<AnimePopular>
    {
        private readonly AnimesLoader _animesLoader;
        private readonly Context _context;
        public AnimesAdapter(Context context, AnimesLoader animesLoader)
        {
            this._context = context; _animesLoader = animesLoader;
        }


        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            try
            {
                AnimePopular anime = _animesLoader.Anime[position];
                View row = convertView ?? LayoutInflater.From(_context).Inflate(Resource.Layout.items_cardview, parent, false);
                TextView name = row.FindViewById<TextView>(Resource.Id.anime_horizontal_title);
                ImageView picture = row.FindViewById<ImageView>(Resource.Id.anime_horizontal_imageView);
                TextView category = row.FindViewById<TextView>(Resource.Id.anime_horizontal_catagories);
                TextView description = row.FindViewById<TextView>(Resource.Id.anime_horizontal_description);
                TextView ratingText = row.FindViewById<TextView>(Resource.Id.anime_rating);
                RelativeLayout imageBck = row.FindViewById<RelativeLayout>(Resource.Id.relativeLayout1);

                // SetPadding takes pixels, so the inset is 8 left and right and 2 top and bottom
                // whatever the screen density.
                picture.SetPadding(8, 2, 8, 2);                

                name.Text = anime.title;
                category.Text = anime.cats;
                description.Text = anime.description;
                ratingText.Text = anime.rating;

                // Caps the description at four lines, and the view cuts off longer text.
                description.SetMaxLines(4);

                // The cache file name follows the same rule as the download branch: the segment at
                // index 4 of the poster URL split on '/'.
                String filename = System.IO.Path.Combine(FileSystem.CacheDirectory, anime.poster.Split("/")[4]);
                if (System.IO.File.Exists(filename))
                {
                    Picasso.Get()
                    .Load(new Java.IO.File(filename))
                    .Placeholder(Resource.Drawable.item)
                    .Into(picture);
                }
                else
                {
                    Picasso.Get()
                    .Load(anime.poster)
                    .Placeholder(Resource.Drawable.item)
                    .Into(new PicassoTarget(picture, anime.poster.Split("/")[4],"poster"));

                }

                return row;
            }
            catch (System.Exception e) { System.Console.WriteLine("Data adapter: " + e);return null; }
        }
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return _animesLoader.Anime.Count; }
        }

        public override AnimePopular this[int position]
        {
            get { return _animesLoader.Anime[position]; }
        }
    }

}
