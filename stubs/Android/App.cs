// Stand-in for Mono.Android's Android.App: activities, fragments with their manager and back stack,
// dialogs, notification channels, services and the attributes that stand for the manifest.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Views;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
    }

    public class Application : Context
    {
        public static Context Context => Phone.Current.Application;
    }

    public class Service : Context { }

    public class Activity : Context
    {
        FragmentManager fragmentManager;
        ScreenOrientation requestedOrientation = ScreenOrientation.Unspecified;
        internal readonly DecorView Decor;
        internal string Theme;
        internal bool Finished;

        public Activity()
        {
            Decor = new DecorView(this, () => !Finished && Phone.Current.Top == this);
            Window = new Window(Decor);
        }

        internal ActivityAttribute Manifest => GetType().GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().FirstOrDefault();

        public Intent Intent { get; set; }
        public Window Window { get; }
        public Display Display { get; } = new Display();
        public Application Application => Phone.Current.Application;
        public FragmentManager FragmentManager => fragmentManager ??= new FragmentManager(this);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnResume() { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnBackPressed() => Finish();

        internal void PerformCreate(Intent intent)
        {
            Intent = intent;
            if (Manifest?.Theme is string theme) Theme = Phone.Current.ResourceTable.Style(Phone.Current.ResourceTable.Reference(theme).name.Replace('.', '_'));
            OnCreate(null);
            // Unlike Android, which calls OnStart between OnCreate and OnResume and passes saved
            // state on recreation, this stub calls only these two and always passes null.
            OnResume();
        }

        internal void PerformConfigurationChanged(Configuration config) => OnConfigurationChanged(config);

        public void SetContentView(int layoutResID)
        {
            Decor.RemoveAllViews();
            LayoutInflater.From(this).Inflate(layoutResID, Decor, true);
        }

        public T FindViewById<T>(int id) where T : View => Decor.FindViewById<T>(id);

        public void SetTheme(int resid) => Theme = Phone.Current.ResourceTable.Style(Phone.Current.ResourceTable.Name(resid, "Style"));

        public ScreenOrientation RequestedOrientation
        {
            get => requestedOrientation;
            set
            {
                requestedOrientation = value;
                var to = value == ScreenOrientation.Portrait ? Orientation.Portrait : value == ScreenOrientation.Landscape ? Orientation.Landscape : Orientation.Undefined;
                if (to != Orientation.Undefined) Phone.Current.Main.Enqueue(() => Phone.Current.Turn(to));
            }
        }

        public void RunOnUiThread(Action action)
        {
            if (Phone.Current.Main.IsCurrent) action();
            else Phone.Current.Main.Enqueue(action);
        }

        public void Finish()
        {
            if (Finished) return;
            // Unlike Android, finishing runs no OnPause, OnStop or OnDestroy; the only callback is
            // OnDestroyView, for each detached fragment that still has a view.
            Finished = true;
            fragmentManager?.DetachAll();
            Phone.Current.Finished(this);
        }
    }

    public class Fragment : Java.Lang.Object
    {
        internal Activity activity;
        internal FragmentManager manager;
        internal View view;
        internal string tag;
        internal bool added, created;
        internal int ContainerId;

        public Activity Activity => activity;
        public FragmentManager FragmentManager => manager;
        public Resources Resources => (activity ?? throw new Java.Lang.IllegalStateException("Fragment " + GetType().Name + " not attached to a context.")).Resources;
        public bool IsVisible => added && view != null && view.IsShown;

        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnDestroyView() { }

        public void StartActivity(Intent intent) => (activity ?? throw new Java.Lang.IllegalStateException("Fragment " + GetType().Name + " not attached to Activity")).StartActivity(intent);
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        internal sealed class Op
        {
            public bool Replace;
            public int Container;
            public Fragment Fragment;
            public string Tag;
            public readonly List<Fragment> Removed = new List<Fragment>();
        }

        readonly FragmentManager manager;
        internal readonly List<Op> Ops = new List<Op>();
        internal string BackStackName;
        internal bool OnBackStack;
        bool committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(false, containerViewId, fragment, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Do(true, containerViewId, fragment, null);

        FragmentTransaction Do(bool replace, int container, Fragment fragment, string tag)
        {
            Ops.Add(new Op { Replace = replace, Container = container, Fragment = fragment, Tag = tag });
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            OnBackStack = true;
            BackStackName = name;
            return this;
        }

        // Posted to the main thread, as on a phone.
        public int Commit()
        {
            if (committed) throw new Java.Lang.IllegalStateException("commit already called");
            committed = true;
            Phone.Current.Main.Enqueue(() => manager.Execute(this));
            // Always returns 0, where Android returns the back stack entry id after AddToBackStack
            // and a negative number otherwise.
            return 0;
        }

        // This host saves no activity state, so the commit is the same.
        public int CommitAllowingStateLoss() => Commit();
    }

    public class FragmentManager : Java.Lang.Object
    {
        readonly Activity activity;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();

        internal FragmentManager(Activity activity) { this.activity = activity; }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public int BackStackEntryCount => backStack.Count;

        public Fragment FindFragmentByTag(string tag) =>
            added.Concat(backStack.SelectMany(t => t.Ops.SelectMany(o => o.Removed))).FirstOrDefault(f => f.tag == tag && f.activity != null);

        public void PopBackStack() => Phone.Current.Main.Enqueue(() =>
        {
            if (activity.Finished || backStack.Count == 0) return;
            var t = backStack[backStack.Count - 1];
            backStack.RemoveAt(backStack.Count - 1);
            foreach (var op in Enumerable.Reverse(t.Ops))
            {
                if (op.Fragment.added) Remove(op.Fragment, false);
                foreach (var f in op.Removed) Add(f, op.Container, f.tag);
            }
        });

        internal void Execute(FragmentTransaction t)
        {
            if (activity.Finished) return;
            foreach (var op in t.Ops)
            {
                Container(op.Container, op.Fragment);
                if (op.Replace)
                    foreach (var f in added.Where(f => f.ContainerId == op.Container).ToList())
                    {
                        Remove(f, t.OnBackStack);
                        op.Removed.Add(f);
                    }
                Add(op.Fragment, op.Container, op.Tag ?? op.Fragment.tag);
            }
            if (t.OnBackStack) backStack.Add(t);
        }

        ViewGroup Container(int id, Fragment f)
        {
            var table = Phone.Current.ResourceTable;
            string name = null;
            try { name = table.Of(id).name; } catch (Resources.NotFoundException) { }
            return activity.Decor.FindViewById<View>(id) as ViewGroup
                ?? throw new Java.Lang.IllegalArgumentException("No view found for id 0x" + id.ToString("x") + " (" + (name ?? "unknown") + ") for fragment " + f.GetType().Name);
        }

        void Add(Fragment f, int containerId, string tag)
        {
            var container = Container(containerId, f);
            f.activity = activity;
            f.manager = this;
            f.tag = tag;
            f.ContainerId = containerId;
            f.added = true;
            added.Add(f);
            // Fragments get only OnCreate, OnCreateView and OnViewCreated here; Android also calls
            // OnAttach, OnStart and OnResume, which this stub does not have.
            if (!f.created) { f.created = true; f.OnCreate(null); }
            f.view = f.OnCreateView(LayoutInflater.From(activity), container, null);
            if (f.view == null) return;
            container.AddView(f.view);
            f.OnViewCreated(f.view, null);
        }

        // A fragment that the back stack keeps stays attached; any other is detached.
        void Remove(Fragment f, bool kept)
        {
            added.Remove(f);
            f.added = false;
            if (f.view != null) f.OnDestroyView();
            f.view?.Parent?.RemoveView(f.view);
            f.view = null;
            if (!kept) { f.activity = null; f.manager = null; }
        }

        internal void DetachAll()
        {
            foreach (var f in added.Concat(backStack.SelectMany(t => t.Ops.SelectMany(o => o.Removed))).ToList()) Remove(f, false);
            backStack.Clear();
        }
    }

    public class Dialog : Java.Lang.Object
    {
        readonly Context context;
        internal readonly DecorView Decor;

        public Dialog(Context context)
        {
            this.context = context;
            Decor = new DecorView(context, () => Phone.Current.Dialogs.Contains(this) && Phone.Current.Top == context);
            Window = new Window(Decor);
        }

        public Window Window { get; }

        public void SetContentView(int layoutResID)
        {
            Decor.RemoveAllViews();
            LayoutInflater.From(context).Inflate(layoutResID, Decor, true);
        }

        public T FindViewById<T>(int id) where T : View => Decor.FindViewById<T>(id);
        public void Show() => Phone.Current.Show(this);
        public void Dismiss() => Phone.Current.Dismiss(this);
    }

    public enum NotificationImportance { Default = 3, Max = 5 }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; Name = name; Importance = importance; }
        internal string Id { get; }
        internal string Name { get; }
        internal NotificationImportance Importance { get; }
        public string Description { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        internal readonly Dictionary<string, NotificationChannel> Channels = new Dictionary<string, NotificationChannel>();

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            // A second channel with the same id replaces the first outright; Android keeps the
            // existing channel and only updates its name and description.
            lock (Channels) Channels[channel.Id] = channel;
        }
    }
}
