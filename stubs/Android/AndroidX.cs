// Stand-in for AndroidX (RecyclerView, SwipeRefreshLayout, NestedScrollView, ViewCompat) and Google
// Material (BottomNavigationView, MaterialButton, ShapeableImageView).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Widget;

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Views = new List<RecyclerView>();

            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public void NotifyDataSetChanged()
            {
                foreach (var view in Views.ToList()) view.ScheduleLayout();
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
            public int LayoutPosition { get; internal set; } = -1;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            internal RecyclerView Owner;
            public int ChildCount => Owner?.ChildCount ?? 0;
            public View GetChildAt(int index) => Owner?.GetChildAt(index);
        }

        Adapter adapter;
        LayoutManager layout;
        bool layoutPending;

        public RecyclerView(Context context) : base(context) { }

        public void SetAdapter(Adapter adapter)
        {
            this.adapter?.Views.Remove(this);
            this.adapter = adapter;
            adapter?.Views.Add(this);
            ScheduleLayout();
        }

        public void SetLayoutManager(LayoutManager layout)
        {
            if (this.layout != null) this.layout.Owner = null;
            this.layout = layout;
            if (layout != null) layout.Owner = this;
            ScheduleLayout();
        }

        public LayoutManager GetLayoutManager() => layout;

        // On the next layout pass: one holder created and bound per item, then LayoutChange.
        void ScheduleLayout()
        {
            if (layoutPending) return;
            layoutPending = true;
            Phone.Current.Main.Enqueue(() =>
            {
                layoutPending = false;
                RemoveAllViews();
                if (adapter == null || layout == null) return;
                // Every item gets its own holder on each layout pass, and none are reused.
                // RecyclerView creates holders only for the items in view and recycles them as
                // they scroll off.
                for (int i = 0; i < adapter.ItemCount; i++)
                {
                    // The view type passed is always 0, unlike RecyclerView, which passes the
                    // adapter's GetItemViewType for each position.
                    var holder = adapter.OnCreateViewHolder(this, 0);
                    holder.LayoutPosition = i;
                    adapter.OnBindViewHolder(holder, i);
                    AddView(holder.ItemView);
                }
                RaiseLayoutChange();
            });
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0, Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }
        /// <summary>
        /// Orientation and reverseLayout are ignored here, and items are added in adapter order;
        /// AndroidX lays them out horizontally or reversed when asked.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public bool Refreshing { get; set; }
        public event EventHandler Refresh;

        internal void Pull()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace AndroidX.Core.Widget
{
    public class NestedScrollView : FrameLayout
    {
        public class ScrollChangeEventArgs : EventArgs
        {
            internal ScrollChangeEventArgs(int scrollY) { ScrollY = scrollY; }
            public int ScrollY { get; }
        }

        public NestedScrollView(Context context) : base(context) { }
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;
        /// <summary>
        /// Only the event is raised, with y as given and no clamping. NestedScrollView moves its
        /// content and clamps the offset to its scroll range.
        /// </summary>
        internal void ScrollTo(int y) => ScrollChange?.Invoke(this, new ScrollChangeEventArgs(y));
    }
}

namespace AndroidX.Core.View
{
    public static class ViewCompat
    {
        public static void SetTransitionName(global::Android.Views.View view, string transitionName) => view.TransitionName = transitionName;
    }
}

namespace Google.Android.Material.Navigation
{
    public abstract class NavigationBarView : FrameLayout
    {
        public interface IOnItemSelectedListener
        {
            bool OnNavigationItemSelected(IMenuItem item);
        }

        internal sealed class MenuItem : Java.Lang.Object, IMenuItem
        {
            public MenuItem(int id, string title) { ItemId = id; Title = title; }
            public int ItemId { get; }
            public string Title { get; }
            public override string ToString() => Title;
        }

        internal readonly List<MenuItem> Items = new List<MenuItem>();
        IOnItemSelectedListener listener;
        int selected;

        protected NavigationBarView(Context context) : base(context) { }

        public void SetOnItemSelectedListener(IOnItemSelectedListener listener) => this.listener = listener;

        // Selecting one of its items asks the listener; an id that is not an item does nothing.
        public int SelectedItemId
        {
            get => selected;
            set
            {
                var item = Items.FirstOrDefault(i => i.ItemId == value);
                if (item != null && (listener == null || listener.OnNavigationItemSelected(item))) selected = value;
            }
        }

        internal void Inflate(string menu)
        {
            var table = Phone.Current.ResourceTable;
            var file = table.FileOf("menu", menu) ?? throw new global::Android.Content.Res.Resources.NotFoundException("menu/" + menu + ".xml does not exist");
            XNamespace android = "http://schemas.android.com/apk/res/android";
            foreach (var e in XElement.Load(file).Elements("item"))
            {
                var id = (string)e.Attribute(android + "id");
                var title = (string)e.Attribute(android + "title") ?? "";
                if (title.StartsWith("@string/")) title = Context.Resources.GetString(table.Id("String", title.Substring(8)));
                Items.Add(new MenuItem(table.Id("Id", id.Substring(id.IndexOf('/') + 1)), title));
            }
            selected = Items.FirstOrDefault()?.ItemId ?? 0;
        }
    }
}

namespace Google.Android.Material.BottomNavigation
{
    public class BottomNavigationView : Navigation.NavigationBarView
    {
        public BottomNavigationView(Context context) : base(context) { }
    }
}

namespace Google.Android.Material.Button
{
    public class MaterialButton : global::Android.Widget.Button
    {
        public MaterialButton(Context context) : base(context) { }
    }
}

namespace Google.Android.Material.ImageView
{
    public class ShapeableImageView : global::Android.Widget.ImageView
    {
        public ShapeableImageView(Context context) : base(context) { }
    }
}
