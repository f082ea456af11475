// Stand-in for the phone itself: it launches the app's MainLauncher activity, runs the main thread
// with its message queue, takes a person's input (taps, typing, scrolling, back, turning the phone,
// push messages) and prints what the screen shows once the app has settled.
using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Views;
using Android.Widget;

[assembly: InternalsVisibleTo("CysaVel.Tests")]

namespace Android.Host
{
    // The main thread: one queue of work, installed as the thread's SynchronizationContext, so that the
    // app's awaits resume on it. It counts the app's running async void handlers and the loads and
    // activity starts that will post back, so the phone knows when the app is idle.
    internal sealed class MainThread : SynchronizationContext
    {
        readonly Queue<Action> queue = new Queue<Action>();
        readonly Thread thread;
        readonly Action<Exception> crashed;
        int operations, pending;
        bool running, stopped;

        public MainThread(Action<Exception> crashed)
        {
            this.crashed = crashed;
            thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public Exception Crash { get; private set; }
        public bool IsCurrent => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => Enqueue(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent) { d(state); return; }
            using var done = new ManualResetEventSlim();
            Enqueue(() => { try { d(state); } finally { done.Set(); } });
            done.Wait();
        }

        public override SynchronizationContext CreateCopy() => this;
        public override void OperationStarted() => Interlocked.Increment(ref operations);
        public override void OperationCompleted() => Interlocked.Decrement(ref operations);
        public void BeginWork() => Interlocked.Increment(ref pending);
        public void EndWork() => Interlocked.Decrement(ref pending);

        public void Enqueue(Action action)
        {
            lock (queue)
            {
                if (stopped) return;
                queue.Enqueue(action);
                Monitor.Pulse(queue);
            }
        }

        public bool Idle
        {
            get { lock (queue) return queue.Count == 0 && !running && Volatile.Read(ref operations) <= 0 && Volatile.Read(ref pending) <= 0; }
        }

        public void Stop()
        {
            lock (queue) { stopped = true; queue.Clear(); Monitor.Pulse(queue); }
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            while (true)
            {
                Action action;
                lock (queue)
                {
                    while (queue.Count == 0 && !stopped) Monitor.Wait(queue);
                    if (stopped) return;
                    action = queue.Dequeue();
                    running = true;
                }
                try
                {
                    // After a crash the queue still takes work but runs none of it, whereas
                    // Android kills the crashed process and its main thread with it.
                    if (Crash == null) action();
                }
                catch (Exception e)
                {
                    // An exception that escapes the app's code on the main thread ends the app, as a crash does.
                    Crash = e;
                    crashed(e);
                }
                finally
                {
                    lock (queue) running = false;
                }
            }
        }
    }

    public sealed class Phone : IDisposable
    {
        internal static Phone Current;
        const int Settling = 30000;

        readonly Assembly app;
        readonly List<Activity> activities = new List<Activity>();
        readonly List<string> shown = new List<string>();
        readonly string tokenFile;
        Activity launcher;
        Intent launch;

        internal readonly MainThread Main;
        internal readonly ResourceTable ResourceTable;
        internal readonly Resources Resources;
        internal readonly Application Application = new Application();
        internal readonly PackageManager PackageManager = new PackageManager();
        internal readonly (string Package, string VersionName) Manifest;
        internal readonly NotificationManager Notifications = new NotificationManager();
        internal readonly ISharedPreferences Preferences;
        internal readonly Square.Picasso.Picasso Picasso = new Square.Picasso.Picasso();
        internal readonly List<Dialog> Dialogs = new List<Dialog>();
        internal Orientation Orientation = Orientation.Portrait;

        // A new phone is a new process: the app's assembly is loaded afresh, with its static fields at
        // their initial values; the stand-in and the other libraries are shared.
        public Phone(Assembly app, string dataDir)
        {
            this.app = new AssemblyLoadContext("app in " + dataDir).LoadFromAssemblyPath(app.Location);
            DataDir = Directory.CreateDirectory(dataDir).FullName;
            Current = this;
            Main = new MainThread(e => { foreach (var a in activities.ToList()) a.Finish(); });
            ResourceTable = new ResourceTable(this.app);
            Resources = new Resources(ResourceTable);
            var manifest = XElement.Load(Path.Combine(Path.GetDirectoryName(app.Location), "Properties", "AndroidManifest.xml"));
            Manifest = ((string)manifest.Attribute("package"), (string)manifest.Attribute(XName.Get("versionName", "http://schemas.android.com/apk/res/android")));
            Preferences = new SharedPreferences(Path.Combine(DataDir, "shared_prefs.json"));
            tokenFile = Path.Combine(DataDir, "push_token");
            if (!File.Exists(tokenFile)) NewToken();
        }

        public string DataDir { get; }
        public Exception Crash => Main.Crash;
        public bool Ended => activities.Count == 0;
        public Activity Top => activities.LastOrDefault();
        public IReadOnlyList<string> Shown => shown;
        /// <summary>
        /// The screen is one fixed size, 1080 by 2340 pixels, with width and height swapped when
        /// the phone is turned.
        /// </summary>
        internal (int width, int height) DisplaySize => Orientation == Orientation.Landscape ? (2340, 1080) : (1080, 2340);
        internal string PushToken => File.ReadAllText(tokenFile);

        /// <summary>
        /// The token is a random GUID in 32 hex digits rather than one issued by Firebase.
        /// </summary>
        void NewToken() => File.WriteAllText(tokenFile, Guid.NewGuid().ToString("N"));

        internal void Show(string line)
        {
            lock (shown) shown.Add(line);
        }

        // ---- what the app asks of the phone ----

        internal void StartActivity(Intent intent, Activity from)
        {
            // Intents that name no activity class are only reported, not resolved, where Android
            // would look for another app's component that takes the action and data.
            if (intent.Component == null || !typeof(Activity).IsAssignableFrom(intent.Component))
            {
                Show("intent for another app: " + intent);
                return;
            }
            Main.BeginWork();
            Main.Enqueue(() =>
            {
                try
                {
                    var activity = (Activity)Activator.CreateInstance(intent.Component);
                    activities.Add(activity);
                    if (intent == launch) launcher = activity;
                    Show("activity: " + intent.Component.Name + (intent.extras.Count > 0 ? " " + string.Join(" ", intent.extras.Select(e => e.Key + "=" + e.Value)) : ""));
                    activity.PerformCreate(intent);
                    if (from?.Manifest?.NoHistory == true) from.Finish();
                }
                finally { Main.EndWork(); }
            });
        }

        internal void Finished(Activity activity)
        {
            activities.Remove(activity);
            Dialogs.RemoveAll(d => d.Decor.Context == activity);
        }

        internal void Show(Dialog dialog) { if (!Dialogs.Contains(dialog)) Dialogs.Add(dialog); }
        internal void Dismiss(Dialog dialog) => Dialogs.Remove(dialog);

        internal void Turn(Orientation to)
        {
            if (Orientation == to) return;
            Orientation = to;
            // Only activities that declare orientation in their configuration changes hear of the
            // turn. The others keep their instance and state, whereas Android destroys and
            // recreates them.
            foreach (var a in activities.ToList().Where(a => (a.Manifest?.ConfigurationChanges & ConfigChanges.Orientation) != 0))
                a.PerformConfigurationChanged(new Configuration(to));
        }

        // ---- a person's input; each returns the screen once the app has settled ----

        public string Launch(string uri = null, IDictionary<string, string> extras = null)
        {
            // A link goes to the activity whose intent filter takes its scheme, anything else to the MainLauncher.
            var scheme = uri?.Split(':')[0];
            var type = app.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && (uri == null
                    ? t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true
                    : t.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.DataScheme == scheme)))
                ?? throw new InvalidOperationException(uri == null ? "the app has no MainLauncher activity" : "no activity of the app takes " + scheme + " links");
            var intent = new Intent(Application, type) { Action = uri != null ? Intent.ActionView : "android.intent.action.MAIN" };
            if (uri != null) intent.SetData(Net.Uri.Parse(uri));
            foreach (var e in extras ?? new Dictionary<string, string>()) intent.PutExtra(e.Key, e.Value);
            (launch, launcher) = (intent, null);
            return Input(() => StartActivity(intent, null), () => launcher != null && (launcher.Finished || Ended), always: true);
        }

        public string Tap(string id, int n = 1) => Input(() =>
        {
            var nav = Views().OfType<Google.Android.Material.Navigation.NavigationBarView>()
                .FirstOrDefault(b => b.Items.Any(i => Name(i.ItemId) == id));
            var view = Views().Where(v => Name(v.Id) == id).Skip(n - 1).FirstOrDefault();
            if (view == null && nav != null) nav.SelectedItemId = nav.Items.First(i => Name(i.ItemId) == id).ItemId;
            else if (view == null) Show("no visible view " + id);
            else if (!view.Enabled) Show(id + " is disabled");
            else view.PerformClick();
        });

        public string Item(string id, int position) => Input(() =>
        {
            switch (Find<View>(id))
            {
                case AndroidX.RecyclerView.Widget.RecyclerView list when position < list.ChildCount: list.GetChildAt(position).PerformClick(); break;
                case AdapterView list when position < list.ChildCount: list.PerformItemClick(position); break;
                case null: Show("no visible list " + id); break;
                default: Show(id + " has no item " + position); break;
            }
        });

        public string Type(string id, string text) => Input(() =>
        {
            if (Find<View>(id) is EditText edit) edit.Text = text;
            else Show("no visible text field " + id);
        });

        public string Scroll(string id, int? y = null) => Input(() =>
        {
            switch (Find<View>(id))
            {
                case AbsListView list: list.RaiseScroll(Math.Max(0, list.ChildCount - 6), Math.Min(6, list.ChildCount), list.ChildCount); break;
                case AndroidX.Core.Widget.NestedScrollView scroll: scroll.ScrollTo(y ?? 100000); break;
                default: Show("no visible scrolling view " + id); break;
            }
        });

        public string Refresh(string id) => Input(() =>
        {
            if (Find<View>(id) is AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout swipe) swipe.Pull();
            else Show("no visible pull-to-refresh " + id);
        });

        public string Back() => Input(() => Top?.OnBackPressed());

        public string Rotate() => Input(() =>
        {
            if (Top.RequestedOrientation != ScreenOrientation.Unspecified) Show("the app holds the screen in " + Top.RequestedOrientation);
            else Turn(Orientation == Orientation.Portrait ? Orientation.Landscape : Orientation.Portrait);
        });

        public string Token() => Input(() =>
        {
            NewToken();
            foreach (var s in Services<Firebase.Iid.FirebaseInstanceIdService>()) s.OnTokenRefresh();
        });

        public string Push(IDictionary<string, string> data) => Input(() =>
        {
            foreach (var s in Services<Firebase.Messaging.FirebaseMessagingService>())
            {
                s.OnMessageReceived(new Firebase.Messaging.RemoteMessage(data));
                Show("push delivered to " + s.GetType().Name);
            }
        });

        public string Wait(int ms) => Input(() => { }, wait: ms);

        // Runs code on the main thread, as the phone's own work, then settles.
        public string Do(Action action) => Input(action);

        IEnumerable<T> Services<T>() where T : Service =>
            app.GetTypes().Where(t => typeof(T).IsAssignableFrom(t) && t.GetCustomAttribute<ServiceAttribute>() != null).Select(t => (T)Activator.CreateInstance(t));

        string Input(Action input, Func<bool> done = null, bool always = false, int wait = 0)
        {
            lock (shown) shown.Clear();
            if (Crash != null || Ended && !always) return Screen(true);
            Main.Enqueue(input);
            if (wait > 0) Thread.Sleep(wait);
            return Screen(Settle(done ?? (() => true)));
        }

        bool Settle(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            long idleSince = -1;
            while (clock.ElapsedMilliseconds < Settling && Crash == null)
            {
                if (Main.Idle && done()) { if (idleSince < 0) idleSince = clock.ElapsedMilliseconds; else if (clock.ElapsedMilliseconds - idleSince >= 30) return true; }
                else idleSince = -1;
                Thread.Sleep(2);
            }
            return Crash != null;
        }

        // ---- the screen ----

        internal string Name(int id)
        {
            try { var r = ResourceTable.Of(id); return r.kind == "Id" ? r.name : null; }
            catch (Resources.NotFoundException) { return null; }
        }

        // The visible views, topmost window first: a showing dialog, then the activity.
        IEnumerable<View> Views()
        {
            var roots = Dialogs.Where(d => d.Decor.IsShown).Reverse().Select(d => (View)d.Decor);
            if (Top != null) roots = roots.Append(Top.Decor);
            return roots.SelectMany(Visible);
        }

        static IEnumerable<View> Visible(View v)
        {
            if (v.Visibility != ViewStates.Visible) yield break;
            yield return v;
            if (!(v is ViewGroup g)) yield break;
            foreach (var c in OnScreen(g))
                foreach (var d in Visible(c)) yield return d;
        }

        // A FrameLayout stacks its children: only the top visible one is on screen.
        static IReadOnlyList<View> OnScreen(ViewGroup g) =>
            (g is FrameLayout ? g.Children.Where(c => c.Visibility == ViewStates.Visible).TakeLast(1) : g.Children).ToList();

        public T Find<T>(string id, int n = 1) where T : View =>
            Views().Where(v => Name(v.Id) == id).Skip(n - 1).FirstOrDefault() as T;

        public string Screen() => Screen(true);

        string Screen(bool settled)
        {
            var s = new StringBuilder();
            lock (shown) foreach (var line in shown) s.AppendLine("  > " + line);
            if (Crash != null) s.AppendLine("!! the app crashed: " + Crash.GetType().Name + ": " + Crash.Message + "\n" + Crash.StackTrace);
            else if (Ended) s.AppendLine("(the app has ended)");
            else
            {
                s.AppendLine("== " + Top.GetType().Name + " · " + Orientation.ToString().ToLowerInvariant() + (Top.Theme != null ? " · " + Top.Theme : ""));
                Print(s, Top.Decor, 0);
                foreach (var d in Dialogs.Where(d => d.Decor.IsShown))
                {
                    s.AppendLine("-- dialog --");
                    Print(s, d.Decor, 0);
                }
            }
            if (!settled) s.AppendLine("!! the app did not settle within " + Settling / 1000 + " s");
            return s.ToString();
        }

        void Print(StringBuilder s, View v, int depth)
        {
            if (v.Visibility != ViewStates.Visible) return;
            var line = Describe(v);
            if (line != null) s.Append(' ', depth * 2).AppendLine(line);
            var d = line != null ? depth + 1 : depth;
            if (!(v is ViewGroup g)) return;
            var children = OnScreen(g);
            var list = v is AdapterView || v is AndroidX.RecyclerView.Widget.RecyclerView;
            for (int i = 0; i < children.Count && (!list || i < 6); i++)
            {
                if (list) s.Append(' ', d * 2).AppendLine("#" + i);
                Print(s, children[i], list ? d + 1 : d);
            }
            if (list && children.Count > 6) s.Append(' ', d * 2).AppendLine("… " + (children.Count - 6) + " more");
        }

        string Describe(View v)
        {
            var parts = new List<string>();
            var id = Name(v.Id);
            if (id != null) parts.Add(id);
            switch (v)
            {
                case EditText e:
                    parts.Add("\"" + e.Text + "\"");
                    if (e.Hint != null) parts.Add("hint=\"" + e.Hint + "\"");
                    if (e.Error != null) parts.Add("error=\"" + e.Error + "\"");
                    break;
                case TextView t when t.Text.Length > 0:
                    parts.Add("\"" + (t.Text.Length > 80 ? t.Text.Substring(0, 80) + "…" : t.Text).Replace("\n", " ") + "\""); break;
                case ImageView i when i.Shows != null: parts.Add("image=" + i.Shows); break;
                case AndroidX.RecyclerView.Widget.RecyclerView r: parts.Add("items=" + r.ChildCount); break;
                case AdapterView a: parts.Add("items=" + a.ChildCount); break;
                case Google.Android.Material.Navigation.NavigationBarView n:
                    parts.Add(string.Join(" | ", n.Items.Select(i => i.Title + (i.ItemId == n.SelectedItemId ? "*" : "")))); break;
                case Com.Google.Android.Exoplayer2.UI.PlayerView p: parts.Add("player=" + (p.Player?.ToString() ?? "none")); break;
                case Com.Yandex.Mobile.Ads.Banner.BannerAdView b when b.Loaded: parts.Add("ad slot " + b.Size); break;
                case AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout r when r.Refreshing: parts.Add("refreshing"); break;
            }
            if (parts.Count == 0) return null;
            if (v.BackgroundTintList != null) parts.Add("tint=" + v.BackgroundTintList);
            if (!v.Enabled) parts.Add("disabled");
            return v.GetType().Name + " " + string.Join(" ", parts);
        }

        public void Dispose()
        {
            using var done = new ManualResetEventSlim();
            Main.Enqueue(() => { foreach (var a in activities.ToList()) a.Finish(); done.Set(); });
            done.Wait(Crash == null ? 5000 : 0);
            Thread.Sleep(50);
            Main.Stop();
        }
    }
}
