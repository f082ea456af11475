using System.Net;
using System.Net.Sockets;
using Android.Host;
using Android.Widget;
using ApiServer;
using Microsoft.AspNetCore.Builder;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CysaVel.Tests
{
    // One API replacement for all tests, on a free loopback port, with API_DOMAIN pointing at it.
    public sealed class AppFixture : IDisposable
    {
        readonly WebApplication server;
        public readonly ApiState Api = new ApiState();
        public readonly string Domain;

        public AppFixture()
        {
            // Port 0 lets the OS pick a free loopback port, so the address is only known after the
            // server has started.
            server = Server.Create(new[] { "--urls", "http://127.0.0.1:0" }, Api);
            server.StartAsync().GetAwaiter().GetResult();
            // Every test reads the API through this base, so API_DOMAIN must carry the "/android"
            // suffix too.
            Domain = Server.BaseAddress(server) + "/android";
        }

        public void Dispose() => server.StopAsync().GetAwaiter().GetResult();
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }

    // Each test is a new phone with a fresh data folder, started as the example starts it.
    [Collection("app")]
    public abstract class AppTest : IDisposable
    {
        protected readonly AppFixture App;
        protected Phone Phone;
        /// <summary>
        /// A new GUID per test instance, so no test sees another's cache or preferences.
        /// </summary>
        protected readonly string Data = Path.Combine(Path.GetTempPath(), "cysavel-tests", Guid.NewGuid().ToString("N"));

        protected AppTest(AppFixture app)
        {
            App = app;
            // API_DOMAIN is process-wide. It is set before the phone starts because an earlier
            // test may have pointed it at a dead port.
            Online();
            Phone = NewPhone();
        }

        protected Phone NewPhone() => new Phone(typeof(MainActivity).Assembly, Data);

        protected void Online() => Environment.SetEnvironmentVariable("API_DOMAIN", App.Domain);

        // A loopback port that nothing listens on: the API is down.
        protected static string Offline()
        {
            // Binding to port 0 and stopping at once yields a port with no listener, so
            // connections to it are refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var domain = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/android";
            listener.Stop();
            Environment.SetEnvironmentVariable("API_DOMAIN", domain);
            return domain;
        }

        protected string Launch(string uri = null, Dictionary<string, string> extras = null)
        {
            var screen = Phone.Launch(uri, extras);
            // Every launch fails the test at once if the app crashed while starting.
            Assert.Null(Phone.Crash);
            return screen;
        }

        protected string Text(string id, int n = 1) => Phone.Find<TextView>(id, n)?.Text;
        protected int Count(string id) => Phone.Find<Android.Views.ViewGroup>(id).ChildCount;
        protected bool Visible(string id) => Phone.Find<Android.Views.View>(id) != null;
        protected string Activity => Phone.Top?.GetType().Name;

        protected static string NewLogin() => "u" + Guid.NewGuid().ToString("N").Substring(0, 8);

        // From home, as a guest: the header's button opens sign-in.
        protected string SignIn(string login, string password = "pw")
        {
            Phone.Tap("btn_logout");
            Phone.Type("_Login", login);
            Phone.Type("_Password", password);
            return Phone.Tap("btn_login_autorisation");
        }

        // The catalogue, a search, its first title.
        protected void OpenTitle(string search)
        {
            Phone.Tap("nav_profile");
            Phone.Type("edit_search_anime", search);
            Phone.Item("gv_allanime", 0);
        }

        // The first title a search finds, then one of its episodes.
        protected void Play(string search, int episode = 0)
        {
            OpenTitle(search);
            Phone.Tap("btn_play");
            Phone.Item("episodes_gridview", episode);
        }

        public void Dispose()
        {
            // The crash is read before disposing and asserted last. The phone is then disposed,
            // API_DOMAIN restored and the folder removed even when the test fails.
            var crash = Phone.Crash;
            Phone.Dispose();
            Online();
            // A folder that cannot be removed does not fail the test. Other exceptions still
            // propagate.
            try { Directory.Delete(Data, true); } catch (IOException) { }
            Assert.Null(crash);
        }
    }
}
