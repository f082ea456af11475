/*
 * Serves as a Picasso target that shows a downloaded image and also keeps a copy on disk. Picasso
 * first calls OnPrepareLoad, which shows the placeholder. When the bitmap arrives, OnBitmapLoaded
 * sets it on the view at once and then, on a background task, scales it to the view's size and
 * writes it as JPEG to the app cache under the given file name. The adapters look for that file on
 * later binds.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Widget;
using AndroidX.Core.Graphics;
using Java.Interop;
using Newtonsoft.Json;
using Square.Picasso;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace CysaVel
{
    /// <summary>
    /// Inherits Java.Lang.Object so Picasso, on the Java side, can hold and call it.
    /// </summary>
    public class PicassoTarget : Java.Lang.Object, ITarget
    {
        private ImageView _target;
        private string _fileName;
        private string _type;

        public PicassoTarget(ImageView target, string fileName, string type)
        {
            _target = target;
            _fileName = fileName;
            _type = type;
        }

        void Disposed()
        {
        }

        void DisposeUnlessReferenced()
        {
        }

        void Finalized()
        {
        }

        public void OnBitmapFailed(Java.Lang.Exception e, Drawable errorDrawable)
        {
        }

        public void OnBitmapLoaded(Bitmap bitmap, Picasso.LoadedFrom loadedFrom)
        {
            // A view that has not been laid out has zero width or height; the bitmap's own size is
            // used instead, e.g. 0×0 view with a 300×450 bitmap saves 300×450.
            var width = _target.Width > 0 ? _target.Width : bitmap.Width;
            var height = _target.Height > 0 ? _target.Height : bitmap.Height;

            // The image is shown before the disk write starts, so display never waits for file
            // I/O.
            _target.SetImageBitmap(bitmap);

            // Store image in local cache
            Task.Run(async () =>
            {
                // Scaling to the view's size means the cached file matches what is displayed, not
                // the full download.
                var resized = Bitmap.CreateScaledBitmap(bitmap, width, height, true);
                var filePath = System.IO.Path.Combine(FileSystem.CacheDirectory, _fileName);
                // FileMode.Create replaces any existing file of the same name.
                using var stream = new FileStream(filePath, FileMode.Create);

                // JPEG at quality 80, whatever format the download was.
                await resized.CompressAsync(Bitmap.CompressFormat.Jpeg, 80, stream);
            });
        }

        /// <summary>
        /// Shows the placeholder the request set, such as placeholder_user in the adapters.
        /// </summary>
        public void OnPrepareLoad(Drawable placeHolderDrawable)
        {
            _target.SetImageDrawable(placeHolderDrawable);
        }

        void SetJniIdentityHashCode(int value)
        {
        }

        void SetJniManagedPeerState(JniManagedPeerStates value)
        {
        }

        void SetPeerReference(JniObjectReference reference)
        {
        }

    }
}
