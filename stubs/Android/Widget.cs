// Stand-in for Mono.Android's Android.Widget: text, image and layout views, the adapter views with
// their adapters (one child built per item), and toasts, which the phone shows on its screen.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Text;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context) : base(context) { }

        public string Text
        {
            get => text;
            set { text = value ?? ""; OnTextSet(); }
        }

        internal virtual void OnTextSet() { }
        internal string Hint;
        internal string Error;
        internal ColorStateList TextColors;
        internal Graphics.Color? TextColor;

        public float TextSize { get; set; } = 14;
        public int MaxLines { get; private set; } = -1;

        public void SetMaxLines(int maxLines) => MaxLines = maxLines;
        /// <summary>
        /// Sets the layout width here; Android instead fixes both the minimum and the maximum width
        /// to this many pixels.
        /// </summary>
        public void SetWidth(int pixels) => LayoutWidth = pixels;
        public void SetTextColor(Graphics.Color color) { TextColor = color; TextColors = null; }
        public void SetTextColor(ColorStateList colors) { TextColors = colors; TextColor = null; }
        /// <summary>
        /// The icon is ignored and only the message is kept, where Android shows the icon beside
        /// the error.
        /// </summary>
        public void SetError(string error, Drawable icon) => Error = error;
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        internal override void OnTextSet() { TextChanged?.Invoke(this, new TextChangedEventArgs()); }
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }

        // What it shows: a resource's drawable or a bitmap.
        internal Java.Lang.Object Shows;
        public ColorStateList ImageTintList { get; set; }

        public void SetImageResource(int resId) => Shows = Context.Resources.GetDrawable(resId);
        public void SetImageDrawable(Drawable drawable) => Shows = drawable;
        public void SetImageBitmap(Graphics.Bitmap bm) => Shows = bm;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
    }

    public class TabHost : FrameLayout
    {
        public TabHost(Context context) : base(context) { }
        public class TabSpec : Java.Lang.Object { }
    }

    public abstract class AdapterView : ViewGroup
    {
        public class ItemClickEventArgs : EventArgs
        {
            internal ItemClickEventArgs(int position) { Position = position; }
            public int Position { get; }
        }

        BaseAdapter adapter;
        bool layoutPending;

        protected AdapterView(Context context) : base(context) { }

        public event EventHandler<ItemClickEventArgs> ItemClick;

        public BaseAdapter Adapter
        {
            get => adapter;
            set
            {
                adapter?.Views.Remove(this);
                adapter = value;
                adapter?.Views.Add(this);
                ScheduleLayout();
            }
        }

        public Java.Lang.Object GetItemAtPosition(int position) => adapter?.GetItem(position);

        // As on a phone, the children are rebuilt on the next layout pass of the main thread.
        internal void ScheduleLayout()
        {
            if (layoutPending) return;
            layoutPending = true;
            Phone.Current.Main.Enqueue(() =>
            {
                layoutPending = false;
                RemoveAllViews();
                // Every item gets a child at once, and no view is handed back for reuse, since
                // convertView is always null; Android builds only the rows that fit on screen and
                // recycles them as the list scrolls.
                for (int i = 0; adapter != null && i < adapter.Count; i++)
                    AddView(adapter.GetView(i, null, this) ?? throw new InvalidOperationException(adapter.GetType().Name + ".GetView(" + i + ") returned no view"));
                RaiseLayoutChange();
            });
        }

        internal void PerformItemClick(int position) => ItemClick?.Invoke(this, new ItemClickEventArgs(position));
    }

    public abstract class AbsListView : AdapterView
    {
        public class ScrollEventArgs : EventArgs
        {
            internal ScrollEventArgs(int first, int visible, int total) { FirstVisibleItem = first; VisibleItemCount = visible; TotalItemCount = total; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }

        protected AbsListView(Context context) : base(context) { }

        public event EventHandler<ScrollEventArgs> Scroll;

        internal void RaiseScroll(int first, int visible, int total) => Scroll?.Invoke(this, new ScrollEventArgs(first, visible, total));
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
    }

    public abstract class BaseAdapter : Java.Lang.Object
    {
        internal readonly List<AdapterView> Views = new List<AdapterView>();

        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);

        public void NotifyDataSetChanged()
        {
            foreach (var view in Views.ToList()) view.ScheduleLayout();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => new JavaValue(this[position]);
    }

    // A managed value handed to Java, as Xamarin wraps it.
    internal sealed class JavaValue : Java.Lang.Object
    {
        readonly object value;
        public JavaValue(object value) { this.value = value; }
        public override string ToString() => value?.ToString();
    }

    public class ArrayAdapter : BaseAdapter
    {
        readonly Context context;
        readonly string[] items;
        readonly int layout;

        ArrayAdapter(Context context, string[] items, int layout) { this.context = context; this.items = items; this.layout = layout; }

        public static ArrayAdapter CreateFromResource(Context context, int textArrayResId, int textViewResId)
        {
            var table = Phone.Current.ResourceTable;
            return new ArrayAdapter(context, table.Array(table.Name(textArrayResId, "Array")), textViewResId);
        }

        public override int Count => items.Length;
        public override Java.Lang.Object GetItem(int position) => new JavaValue(items[position]);
        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(layout, parent, false);
            var text = view as TextView ?? throw new Java.Lang.IllegalStateException("ArrayAdapter requires the resource ID to be a TextView");
            text.Text = items[position];
            return text;
        }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly string text;
        Toast(string text) { this.text = text; }

        /// <summary>
        /// The duration is ignored, unlike Android, which keeps the toast up for a short or a long
        /// time.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);

        public void Show() => Phone.Current.Show("toast: " + text);
    }

    public class PopupMenu : Java.Lang.Object
    {
        public class MenuItemClickEventArgs : EventArgs
        {
            internal MenuItemClickEventArgs(IMenuItem item) { Item = item; }
            public IMenuItem Item { get; }
        }
    }
}
