// Stand-in for Mono.Android's Android.Views: the view tree, the window and the layout inflater, which
// parses the app's layout/NAME.xml into view objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Host;
using Android.Widget;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }

    [Flags]
    public enum WindowManagerFlags { KeepScreenOn = 0x80, Fullscreen = 0x400 }

    public interface IMenuItem
    {
        int ItemId { get; }
    }

    public class View : Java.Lang.Object
    {
        internal const int MatchParent = -1, WrapContent = -2;

        public class LayoutChangeEventArgs : EventArgs { internal LayoutChangeEventArgs() { } }

        public View(Context context) { Context = context; }

        public int Id { get; set; }
        public Context Context { get; }
        internal ViewGroup Parent { get; set; }
        public ViewStates Visibility { get; set; }
        public bool Enabled { get; set; } = true;
        public Drawable Background { get; set; }
        public ColorStateList BackgroundTintList { get; set; }
        internal int LayoutWidth = WrapContent, LayoutHeight = WrapContent;
        internal int[] Padding = new int[4];
        internal string TransitionName;

        public event EventHandler Click;
        public event EventHandler<LayoutChangeEventArgs> LayoutChange;

        /// <summary>
        /// Worked out from the layout size alone, with no measuring: 120 gives 120, match_parent
        /// gives the parent's width (the display's under a DecorView), and wrap_content gives 0.
        /// Android instead reports the size set by the last layout pass, and 0 before one.
        /// </summary>
        public virtual int Width => Size(LayoutWidth, p => p.Width);
        public virtual int Height => Size(LayoutHeight, p => p.Height);

        int Size(int spec, Func<View, int> parent) =>
            spec >= 0 ? spec : spec == MatchParent && Parent != null ? parent(Parent) : 0;

        public void SetPadding(int left, int top, int right, int bottom) => Padding = new[] { left, top, right, bottom };

        // Shown when it and every parent are visible and the root is attached to a showing window.
        public bool IsShown
        {
            get
            {
                View v = this;
                for (; v.Parent != null; v = v.Parent)
                    if (v.Visibility != ViewStates.Visible) return false;
                return v.Visibility == ViewStates.Visible && v is DecorView decor && decor.Attached;
            }
        }

        // Nothing is drawn on this phone: a redraw or a new layout pass has no pixels to change.
        public void Invalidate() { }
        public void RequestLayout() { }

        public T FindViewById<T>(int id) where T : View => (T)FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;

        internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
        internal void RaiseLayoutChange() => LayoutChange?.Invoke(this, new LayoutChangeEventArgs());
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();

        public ViewGroup(Context context) : base(context) { }

        public int ChildCount => children.Count;
        public View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        internal IReadOnlyList<View> Children => children;

        /// <summary>
        /// A child that already has a parent is moved here from that parent; Android throws
        /// IllegalStateException instead, until removeView is called on the old parent.
        /// </summary>
        internal void AddView(View child)
        {
            child.Parent?.RemoveView(child);
            children.Add(child);
            child.Parent = this;
        }

        internal void RemoveView(View child)
        {
            if (children.Remove(child)) child.Parent = null;
        }

        internal void RemoveAllViews()
        {
            foreach (var c in children) c.Parent = null;
            children.Clear();
        }

        internal override View FindViewTraversal(int id) =>
            Id == id ? this : children.Select(c => c.FindViewTraversal(id)).FirstOrDefault(v => v != null);
    }

    // The root of a window (an activity's or a dialog's): as wide and high as the display.
    internal sealed class DecorView : FrameLayout
    {
        readonly Func<bool> attached;
        public DecorView(Context context, Func<bool> attached) : base(context) { this.attached = attached; }
        public bool Attached => attached();
        public override int Width => Phone.Current.DisplaySize.width;
        public override int Height => Phone.Current.DisplaySize.height;
    }

    public class Window : Java.Lang.Object
    {
        internal readonly DecorView Decor;
        internal WindowManagerFlags Flags;
        internal Graphics.Color StatusBarColor;
        internal Drawable BackgroundDrawable;

        internal Window(DecorView decor) { Decor = decor; }

        public void SetStatusBarColor(Graphics.Color color) => StatusBarColor = color;
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        public void SetBackgroundDrawableResource(int resId) => BackgroundDrawable = Decor.Context.Resources.GetDrawable(resId);
    }

    public class Display : Java.Lang.Object
    {
        public int Width => Phone.Current.DisplaySize.width;
    }

    public class InflateException : Java.Lang.Exception
    {
        public InflateException(string message) : base(message) { }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        static readonly Dictionary<string, Func<Context, View>> tags = new Dictionary<string, Func<Context, View>>
        {
            ["TextView"] = c => new TextView(c),
            ["EditText"] = c => new EditText(c),
            ["Button"] = c => new Button(c),
            ["ImageView"] = c => new ImageView(c),
            ["ImageButton"] = c => new ImageButton(c),
            ["RelativeLayout"] = c => new RelativeLayout(c),
            ["LinearLayout"] = c => new LinearLayout(c),
            ["FrameLayout"] = c => new FrameLayout(c),
            ["GridView"] = c => new GridView(c),
            ["ListView"] = c => new ListView(c),
            ["ScrollView"] = c => new ScrollView(c),
            ["View"] = c => new View(c),
            ["androidx.recyclerview.widget.RecyclerView"] = c => new AndroidX.RecyclerView.Widget.RecyclerView(c),
            ["androidx.swiperefreshlayout.widget.SwipeRefreshLayout"] = c => new AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout(c),
            ["androidx.core.widget.NestedScrollView"] = c => new AndroidX.Core.Widget.NestedScrollView(c),
            ["com.google.android.material.bottomnavigation.BottomNavigationView"] = c => new Google.Android.Material.BottomNavigation.BottomNavigationView(c),
            ["com.google.android.material.button.MaterialButton"] = c => new Google.Android.Material.Button.MaterialButton(c),
            ["com.google.android.material.imageview.ShapeableImageView"] = c => new Google.Android.Material.ImageView.ShapeableImageView(c),
            ["com.google.android.exoplayer2.ui.PlayerView"] = c => new Com.Google.Android.Exoplayer2.UI.PlayerView(c),
            ["com.yandex.mobile.ads.banner.BannerAdView"] = c => new Com.Yandex.Mobile.Ads.Banner.BannerAdView(c),
        };
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static readonly XNamespace app = "http://schemas.android.com/apk/res-auto";

        readonly Context context;
        LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var table = Phone.Current.ResourceTable;
            var name = table.Name(resource, "Layout");
            var file = table.FileOf("layout", name) ?? throw new Resources.NotFoundException("layout/" + name + ".xml does not exist");
            var view = Build(XElement.Load(file), root, name);
            if (root != null && attachToRoot) { root.AddView(view); return root; }
            return view;
        }

        View Build(XElement e, ViewGroup parent, string layout)
        {
            // Only the tags in the table are known, so <include>, <merge> and any other view throw
            // here, though Android inflates them. Of the attributes, only those read below are
            // applied, and the rest are ignored.
            if (!tags.TryGetValue(e.Name.LocalName, out var create))
                throw new InflateException("layout/" + layout + ".xml: unknown view <" + e.Name.LocalName + ">");
            var view = create(context);
            var table = Phone.Current.ResourceTable;
            var res = context.Resources;
            string A(string n) => (string)e.Attribute(android + n);
            string Text(string v) => v != null && v.StartsWith("@string/") ? res.GetString(table.Id("String", v.Substring(8))) : v;

            if (A("id") is string id) view.Id = table.Id("Id", id.Substring(id.IndexOf('/') + 1));
            view.Visibility = A("visibility") switch { "gone" => ViewStates.Gone, "invisible" => ViewStates.Invisible, _ => ViewStates.Visible };
            view.LayoutWidth = Dimension(A("layout_width"));
            view.LayoutHeight = Dimension(A("layout_height"));
            if (view is TextView text)
            {
                if (A("text") is string t) text.Text = Text(t);
                if (A("hint") is string h) text.Hint = Text(h);
                if (A("textSize") is string size) text.TextSize = Dimension(size);
                if (A("maxLines") is string lines) text.SetMaxLines(int.Parse(lines, CultureInfo.InvariantCulture));
            }
            if (view is ImageView image && A("src") is string src)
            {
                var (kind, n) = table.Reference(src);
                image.SetImageDrawable(res.GetDrawable(table.Id(kind, n)));
            }
            if (view is Google.Android.Material.BottomNavigation.BottomNavigationView nav && (string)e.Attribute(app + "menu") is string menu)
                nav.Inflate(menu.Substring(menu.IndexOf('/') + 1));
            if (view is ViewGroup group)
                foreach (var child in e.Elements()) group.AddView(Build(child, group, layout));
            return view;
        }

        static int Dimension(string value)
        {
            if (value == null || value == "wrap_content") return View.WrapContent;
            if (value == "match_parent" || value == "fill_parent") return View.MatchParent;
            // The unit is trimmed and the number kept, with no density scaling: "16dp" gives 16
            // and "12.5sp" gives 12, where Android multiplies dp and sp by the display density. A
            // reference such as @dimen/name fails to parse here instead of resolving.
            return (int)float.Parse(value.TrimEnd('d', 'p', 's', 'x'), CultureInfo.InvariantCulture);
        }
    }
}
