// Stand-in for Mono.Android's Java bindings (Java.Lang, Java.IO, Java.Interop, Android.Runtime) and for the
// namespaces that the app only imports. A namespace with no type does not reach the app's compilation,
// so each of those holds one internal marker type and nothing else.
using System;
using System.Reflection;

namespace Java.Lang
{
    public class Object { }

    public class Exception : System.Exception
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class IllegalArgumentException : Exception
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class IllegalStateException : Exception
    {
        public IllegalStateException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        internal string Path { get; }
        public override string ToString() => Path;
    }
}

namespace Java.Interop
{
    public enum JniManagedPeerStates { None = 0, Activatable = 1, Replaceable = 2 }

    public struct JniObjectReference { }
}

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    public static class ResourceIdManager
    {
        // The ids of library projects would be merged into the app's here; this app has none.
        public static void UpdateIdValues() { }

        // The app's designer class, found through its ResourceDesignerAttribute.
        internal static Type DesignerOf(Assembly app)
        {
            var attr = app.GetCustomAttribute<ResourceDesignerAttribute>()
                ?? throw new InvalidOperationException(app.GetName().Name + " carries no ResourceDesignerAttribute");
            return app.GetType(attr.FullName, true);
        }
    }
}

namespace Android.Icu.Text { public class ListFormatter { } }
namespace Xamarin.Essentials { public static class Permissions { } }

namespace Android.Webkit { internal static class NamespaceMarker { } }
namespace Android.Telephony { internal static class NamespaceMarker { } }
namespace Android.Media { internal static class NamespaceMarker { } }
namespace Android.Views.Animations { internal static class NamespaceMarker { } }
namespace AndroidX.Core.Content { internal static class NamespaceMarker { } }
namespace AndroidX.Core.Text { internal static class NamespaceMarker { } }
namespace AndroidX.Core.Graphics { internal static class NamespaceMarker { } }
namespace AndroidX.AppCompat.View.Menu { internal static class NamespaceMarker { } }
namespace Org.Json { internal static class NamespaceMarker { } }
namespace Java.Util { internal static class NamespaceMarker { } }
namespace Java.Security { internal static class NamespaceMarker { } }
namespace Java.Nio.FileNio.Attributes { internal static class NamespaceMarker { } }
namespace Com.Yandex.Mobile.Ads.Instream { internal static class NamespaceMarker { } }
namespace Com.Google.Android.Exoplayer2.Util { internal static class NamespaceMarker { } }
namespace Google.Android.Material.Card { internal static class NamespaceMarker { } }
namespace Google.Android.Material.Chip { internal static class NamespaceMarker { } }
