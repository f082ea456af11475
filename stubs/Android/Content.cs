// Stand-in for Mono.Android: Android.Content (Context, Intent, shared preferences), Android.Content.PM,
// Android.Content.Res (resources read from the app's Resources/ folder through its designer class),
// Android.OS, Android.Preferences, Android.Net, Android.Util and Android.Text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Xml.Linq;
using Android.Host;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";

        public virtual Res.Resources Resources => Phone.Current.Resources;
        public Context ApplicationContext => Phone.Current.Application;
        public PM.PackageManager PackageManager => Phone.Current.PackageManager;
        public string PackageName => Phone.Current.Manifest.Package;
        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>
        /// Only the notification service exists here and any other name throws, where Android
        /// returns null for a name it does not know.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) =>
            name == NotificationService ? Phone.Current.Notifications
            : throw new Java.Lang.IllegalArgumentException("no system service " + name + " on this phone");

        public virtual void StartActivity(Intent intent) => Phone.Current.StartActivity(intent, this as App.Activity);
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";

        internal readonly Dictionary<string, string> extras = new Dictionary<string, string>();

        public Intent() { }
        public Intent(string action) { Action = action; }
        /// <summary>
        /// The context is ignored and the type alone becomes the component; Android takes the
        /// package from that context.
        /// </summary>
        public Intent(Context packageContext, Type type) { Component = type; }

        internal string Action { get; set; }
        internal Type Component { get; }
        internal Net.Uri Data { get; private set; }
        internal Intent Target { get; private set; }
        internal string Title { get; private set; }

        public OS.Bundle Extras => extras.Count == 0 ? null : new OS.Bundle(extras);
        public string DataString => Data?.ToString();

        public Intent SetData(Net.Uri data) { Data = data; return this; }

        public Intent PutExtra(string name, string value) { extras[name] = value; return this; }

        public static Intent CreateChooser(Intent target, string title) =>
            new Intent(ActionChooser) { Target = target, Title = title };

        public override string ToString() => Action == ActionChooser
            ? "chooser \"" + Title + "\": " + Target
            : (Action ?? Component?.Name) + (Data != null ? " " + Data : "")
              + string.Concat(extras.Select(e => " " + e.Key + "=" + e.Value));
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        void Apply();
    }

    // The one preferences store of the app, saved in its data folder at every Apply.
    internal sealed class SharedPreferences : ISharedPreferences
    {
        readonly string file;
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public SharedPreferences(string file)
        {
            this.file = file;
            if (!File.Exists(file)) return;
            foreach (var p in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
                values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetBoolean();
        }

        public string GetString(string key, string defValue)
        {
            lock (values) return values.TryGetValue(key, out var v) ? (string)v : defValue;
        }

        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences store;
            readonly Dictionary<string, object> puts = new Dictionary<string, object>();
            readonly HashSet<string> removals = new HashSet<string>();

            public Editor(SharedPreferences store) { this.store = store; }

            public ISharedPreferencesEditor PutString(string key, string value) { lock (puts) puts[key] = value; return this; }
            public ISharedPreferencesEditor PutBoolean(string key, bool value) { lock (puts) puts[key] = value; return this; }
            public ISharedPreferencesEditor Remove(string key) { lock (puts) removals.Add(key); return this; }

            /// <summary>
            /// Writes the JSON file before returning, where Android's Apply updates memory at once
            /// and writes to disk in the background. Removals run before puts, so a key both
            /// removed and put keeps the put value whatever the call order, while on Android the
            /// later call wins.
            /// </summary>
            public void Apply()
            {
                lock (store.values)
                {
                    lock (puts)
                    {
                        foreach (var key in removals) store.values.Remove(key);
                        foreach (var p in puts) store.values[p.Key] = p.Value;
                        removals.Clear();
                        puts.Clear();
                    }
                    File.WriteAllText(store.file, JsonSerializer.Serialize(store.values));
                }
            }
        }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges { Orientation = 0x80, ScreenSize = 0x400 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    public class PackageInfo : Java.Lang.Object
    {
        internal PackageInfo(string versionName) { VersionName = versionName; }
        public string VersionName { get; }
    }

    public class PackageManager : Java.Lang.Object
    {
        /// <summary>
        /// Flags are ignored and only VersionName is filled; an unknown package throws a plain
        /// Java.Lang.Exception, where Android throws PackageManager.NameNotFoundException.
        /// </summary>
        public PackageInfo GetPackageInfo(string packageName, int flags)
        {
            var manifest = Phone.Current.Manifest;
            if (packageName != manifest.Package) throw new Java.Lang.Exception("NameNotFoundException: " + packageName);
            return new PackageInfo(manifest.VersionName);
        }
    }
}

namespace Android.Content.Res
{
    public enum Orientation { Undefined = 0, Portrait = 1, Landscape = 2 }

    public class Configuration : Java.Lang.Object
    {
        internal Configuration(Orientation orientation) { Orientation = orientation; }
        public Orientation Orientation { get; }
    }

    public class ColorStateList : Java.Lang.Object
    {
        internal ColorStateList(string name, Graphics.Color color) { Name = name; DefaultColor = color.ToArgb(); }
        internal string Name { get; }
        internal int DefaultColor { get; }
        public override string ToString() => Name;
    }

    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Java.Lang.Exception
        {
            public NotFoundException(string message) : base(message) { }
        }

        readonly ResourceTable table;
        internal Resources(ResourceTable table) { this.table = table; }

        public Configuration Configuration => new Configuration(Phone.Current.Orientation);

        public string GetString(int id) => table.String(table.Name(id, "String"));
        public Graphics.Color GetColor(int id) => table.Color(table.Name(id, "Color"));
        public ColorStateList GetColorStateList(int id)
        {
            var name = table.Name(id, "Color");
            return new ColorStateList(name, table.Color(name));
        }
        public Graphics.Drawables.Drawable GetDrawable(int id) => table.Drawable(id);
    }

    // The app's resources: ids and names from its designer class, values from the Resources/ folder.
    internal sealed class ResourceTable
    {
        readonly Dictionary<int, (string kind, string name)> byId = new Dictionary<int, (string, string)>();
        readonly Dictionary<(string, string), int> byName = new Dictionary<(string, string), int>();
        readonly Dictionary<string, XElement> values = new Dictionary<string, XElement>();
        public readonly string Folder;

        public ResourceTable(Assembly app)
        {
            Folder = Path.Combine(Path.GetDirectoryName(app.Location), "Resources");
            foreach (var kind in Runtime.ResourceIdManager.DesignerOf(app).GetNestedTypes())
                foreach (var f in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
                {
                    var id = (int)f.GetRawConstantValue();
                    byId[id] = (kind.Name, f.Name);
                    byName[(kind.Name, f.Name)] = id;
                }
        }

        static Resources.NotFoundException NotFound(string what) => new Resources.NotFoundException(what);

        public (string kind, string name) Of(int id) =>
            byId.TryGetValue(id, out var r) ? r : throw NotFound("Resource ID #0x" + id.ToString("x"));

        public string Name(int id, params string[] kinds)
        {
            var r = Of(id);
            if (!kinds.Contains(r.kind)) throw NotFound("Resource ID #0x" + id.ToString("x") + " is a " + r.kind + ", not a " + string.Join("/", kinds));
            return r.name;
        }

        public int Id(string kind, string name) =>
            byName.TryGetValue((kind, name), out var id) ? id : throw NotFound("the designer holds no Resource." + kind + "." + name);

        // "@string/x", "@color/x" … : the designer's constant and the value's file must both exist.
        public (string kind, string name) Reference(string value)
        {
            var parts = value.TrimStart('@', '+').Split('/');
            var kind = char.ToUpperInvariant(parts[0][0]) + parts[0].Substring(1);
            Id(kind, parts[1].Replace('.', '_'));
            return (kind, parts[1]);
        }

        XElement Values(string file)
        {
            lock (values)
            {
                if (!values.TryGetValue(file, out var root))
                {
                    var path = Path.Combine(Folder, "values", file + ".xml");
                    values[file] = root = File.Exists(path) ? XElement.Load(path) : new XElement("resources");
                }
                return root;
            }
        }

        XElement Value(string file, string element, string name) =>
            Values(file).Elements(element).FirstOrDefault(e => ((string)e.Attribute("name"))?.Replace('.', '_') == name)
            ?? throw NotFound("values/" + file + ".xml holds no " + element + " " + name);

        public string String(string name) => Unescape(Value("strings", "string", name).Value);
        public string[] Array(string name) => Value("arrays", "string-array", name).Elements("item").Select(i => Unescape(i.Value)).ToArray();
        public string Style(string name) => (string)Value("styles", "style", name).Attribute("name");

        public Graphics.Color Color(string name)
        {
            var hex = Value("colors", "color", name).Value.Trim().TrimStart('#');
            var argb = Convert.ToUInt32(hex, 16);
            // Only six- and eight-digit values are read as Android reads them; the three- and
            // four-digit #RGB and #ARGB forms that Android also accepts are not expanded.
            return new Graphics.Color((int)(hex.Length == 6 ? 0xff000000 | argb : argb));
        }

        static string Unescape(string s) => s.Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\n", "\n");

        public string FileOf(string folder, string name)
        {
            var dir = Path.Combine(Folder, folder);
            return Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*").FirstOrDefault() : null;
        }

        public Graphics.Drawables.Drawable Drawable(int id)
        {
            var (kind, name) = Of(id);
            if (kind == "Color") return new Graphics.Drawables.Drawable("@color/" + name, Color(name));
            if (kind != "Drawable" && kind != "Mipmap") throw NotFound("Resource ID #0x" + id.ToString("x") + " is no drawable");
            return FileOf(kind.ToLowerInvariant(), name) != null ? new Graphics.Drawables.Drawable(name)
                : throw NotFound(kind.ToLowerInvariant() + "/" + name + " has no file");
        }
    }
}

namespace Android.OS
{
    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, string> values;
        internal Bundle(IDictionary<string, string> values) { this.values = new Dictionary<string, string>(values); }
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public string GetString(string key) => values.TryGetValue(key, out var v) ? v : null;
    }

    public enum BuildVersionCodes { O = 26, Tiramisu = 33 }

    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// Fixed at Tiramisu (33), so every SDK check sees API 33, where a device reports its
            /// own level.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }
}

namespace Android.Preferences
{
    public static class PreferenceManager
    {
        public static Content.ISharedPreferences GetDefaultSharedPreferences(Content.Context context) => Phone.Current.Preferences;
    }
}

namespace Android.Net
{
    public class Uri : Java.Lang.Object
    {
        readonly string text;
        Uri(string text) { this.text = text; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public override string ToString() => text;
    }
}

namespace Android.Util
{
    public static class Log
    {
        public static int Debug(string tag, string msg)
        {
            Console.Error.WriteLine("D/" + tag + ": " + msg);
            // Returns 0, where Android's Log.d returns the number of bytes written.
            return 0;
        }
    }
}

namespace Android.Text
{
    public class TextChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Carries no data, unlike Mono.Android's, which has Text, Start, BeforeCount and
        /// AfterCount.
        /// </summary>
        internal TextChangedEventArgs() { }
    }
}
