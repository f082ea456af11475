// Stand-in for Mono.Android's Android.Graphics (Color, a Bitmap on SkiaSharp, Drawable) and for
// Square.Picasso: images are fetched with HttpClient or read from a file, decoded off the main thread,
// and handed back on it.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Graphics.Drawables;
using Android.Host;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public int ToArgb() => argb;
        public override string ToString() => "#" + argb.ToString("x8");
    }

    public class Bitmap : Java.Lang.Object
    {
        public sealed class CompressFormat
        {
            /// <summary>
            /// Only Jpeg is offered here, where Android's CompressFormat also has Png and Webp.
            /// </summary>
            public static readonly CompressFormat Jpeg = new CompressFormat(SKEncodedImageFormat.Jpeg);
            internal readonly SKEncodedImageFormat Format;
            CompressFormat(SKEncodedImageFormat format) { Format = format; }
        }

        internal readonly SKBitmap Skia;
        internal Bitmap(SKBitmap skia) { Skia = skia; }

        public int Width => Skia.Width;
        public int Height => Skia.Height;

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            if (dstWidth <= 0 || dstHeight <= 0) throw new Java.Lang.IllegalArgumentException("width and height must be > 0");
            var sampling = filter ? new SKSamplingOptions(SKFilterMode.Linear) : new SKSamplingOptions(SKFilterMode.Nearest);
            return new Bitmap(src.Skia.Resize(new SKImageInfo(dstWidth, dstHeight), sampling));
        }

        public Task<bool> CompressAsync(CompressFormat format, int quality, Stream stream) => Task.Run(() =>
        {
            using var image = SKImage.FromBitmap(Skia);
            using var data = image.Encode(format.Format, quality);
            data.SaveTo(stream);
            return true;
        });

        public override string ToString() => "bitmap " + Width + "x" + Height;
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        internal Drawable(string name, Color? color = null) { Name = name; Color = color; }
        internal string Name { get; }
        internal Color? Color { get; }
        public override string ToString() => Name;
    }
}

namespace Square.Picasso
{
    public interface ICallback
    {
        void OnSuccess();
        void OnError(Java.Lang.Exception p0);
    }

    public interface ITarget
    {
        void OnBitmapLoaded(Android.Graphics.Bitmap bitmap, Picasso.LoadedFrom loadedFrom);
        void OnBitmapFailed(Java.Lang.Exception errorDrawable, Drawable p1);
        void OnPrepareLoad(Drawable placeHolderDrawable);
    }

    public class Picasso : Java.Lang.Object
    {
        public enum LoadedFrom { Memory, Disk, Network }

        static readonly HttpClient http = new HttpClient();

        public static Picasso Get() => Phone.Current.Picasso;

        public RequestCreator Load(string path) => new RequestCreator(path, null);
        public RequestCreator Load(Java.IO.File file) => new RequestCreator(null, file.Path);

        // Fetches and decodes off the main thread; the answer is posted back to it.
        internal void Fetch(string url, string file, Action<Android.Graphics.Bitmap, LoadedFrom> loaded, Action<Java.Lang.Exception> failed)
        {
            var main = Phone.Current.Main;
            main.BeginWork();
            Task.Run(async () =>
            {
                try
                {
                    // Each request reads or downloads the image anew, with no memory or disk
                    // cache, so Memory is never reported; Picasso caches by default.
                    var bytes = file != null ? await File.ReadAllBytesAsync(file) : await http.GetByteArrayAsync(url);
                    var skia = SKBitmap.Decode(bytes) ?? throw new Java.Lang.Exception("cannot decode " + (url ?? file));
                    main.Enqueue(() => loaded(new Android.Graphics.Bitmap(skia), file != null ? LoadedFrom.Disk : LoadedFrom.Network));
                }
                catch (Exception e)
                {
                    main.Enqueue(() => failed(e as Java.Lang.Exception ?? new Java.Lang.Exception(e.Message)));
                }
                finally { main.EndWork(); }
            });
        }
    }

    public class RequestCreator : Java.Lang.Object
    {
        readonly string url, file;
        Drawable placeholder;

        internal RequestCreator(string url, string file) { this.url = url; this.file = file; }

        public RequestCreator Placeholder(int placeholderResId)
        {
            placeholder = Phone.Current.Resources.GetDrawable(placeholderResId);
            return this;
        }

        public void Into(Android.Widget.ImageView target)
        {
            if (placeholder != null) target.SetImageDrawable(placeholder);
            Picasso.Get().Fetch(url, file, (bitmap, from) => target.SetImageBitmap(bitmap), error => { });
        }

        public void Into(ITarget target)
        {
            target.OnPrepareLoad(placeholder);
            Picasso.Get().Fetch(url, file, target.OnBitmapLoaded, error => target.OnBitmapFailed(error, null));
        }
    }
}
