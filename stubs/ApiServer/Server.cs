// Stand-in for the app's web API (api.media-portal.example): every request the app makes, answered from the
// seed data and ApiState in exactly the shapes the app's parsers read (DESIGN.md, "The web API and its replacement").
using System.IO.Compression;
using System.Text.Encodings.Web;
using System.Text.Unicode;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;

namespace ApiServer
{
    public static class Server
    {
        const int PageSize = 12;
        static readonly byte[] Png = BlankPng(4, 4);

        public static WebApplication Create(string[] args, ApiState state)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Services.ConfigureHttpJsonOptions(o =>
            {
                o.SerializerOptions.PropertyNamingPolicy = null;
                o.SerializerOptions.Encoder = JavaScriptEncoder.Create(UnicodeRanges.All);
            });
            var app = builder.Build();
            var s = state;

            app.MapGet("/", () => "OK");
            app.MapGet("/posters/{name}", (string name) => Results.Bytes(Png, "image/png"));
            app.MapGet("/screens/{name}", (string name) => Results.Bytes(Png, "image/png"));
            app.MapGet("/android/dashboard/{token?}", (HttpRequest r, string token) => Dashboard(r, s, s.FindByToken(token)));
            app.MapGet("/android/catalog", (HttpRequest r) => Catalog(r, s));
            app.MapGet("/android/anime_info/{id}/{token?}", (HttpRequest r, string id, string token) => Info(r, s, id, s.FindByToken(token)));
            app.MapGet("/android/similar_anime/{id}", (HttpRequest r, string id) => Similar(r, s, id));
            app.MapGet("/android/episodes/{id}/{token?}", (HttpRequest r, string id, string token) => Episodes(r, s, id, s.FindByToken(token)));
            app.MapGet("/android/schedule", () => Schedule(s));
            app.MapGet("/android/update_android_token/{**rest}", (string rest) =>
            {
                var p = (rest ?? "").Split('/', 2);
                var u = s.FindByToken(p[0]);
                if (u == null) return "NO";
                lock (s.Sync) if (p.Length > 1 && p[1] != "") u.DeviceToken = p[1];
                return "OK";
            });
            app.MapGet("/android.php", (HttpRequest r) => Php(r, s));
            return app;
        }

        /// <summary>The address the server listens on after StartAsync (the real port when started with port 0).</summary>
        public static string BaseAddress(WebApplication app) =>
            app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();

        static string Q(HttpRequest r, string key) => r.Query[key].ToString();
        static string Host(HttpRequest r) => $"{r.Scheme}://{r.Host}";
        static int Iso(DateTime d) => ((int)d.DayOfWeek + 6) % 7 + 1;
        static string Cats(Anime a) => string.Join(", ", a.Genres);

        static DateTime NextAiring(Anime a, DateTime now)
        {
            var d = now.Date.AddDays((a.Weekday - Iso(now) + 7) % 7) + TimeSpan.Parse(a.Time);
            return d <= now ? d.AddDays(7) : d;
        }

        static object Item(Anime a) => new
        {
            title = a.Title, poster = a.Poster, anime_id = a.Id, day_of_week = a.Ongoing ? a.Weekday : 0,
            description = a.Description, cats = Cats(a), rating = a.Rating
        };

        static object Dashboard(HttpRequest r, ApiState s, User u)
        {
            var now = s.Clock();
            int today = Iso(now);
            var aired = s.Titles.Where(a => a.Status != "announced" && a.Episodes > 0)
                .OrderBy(a => a.Ongoing ? 0 : 1)
                .ThenByDescending(a => a.Ongoing ? NextAiring(a, now) : new DateTime(a.Year, 1, 1))
                .ThenByDescending(a => a.Id);
            var todays = s.Titles.Where(a => a.Ongoing && a.Weekday == today).ToList();
            bool nextDay = todays.Count == 0;
            if (nextDay) todays = s.Titles.Where(a => a.Ongoing && a.Weekday == today % 7 + 1).ToList();
            List<Anime> favs;
            lock (s.Sync) favs = u == null ? new() : s.Titles.Where(a => u.Favorites.Contains(a.Id)).ToList();
            return new
            {
                information = new[] { new { poster_link = Host(r) + "/posters/", is_nextday = nextDay ? "true" : "false", favorites_count = favs.Count.ToString() } },
                last_updated = aired.Select(a => new
                {
                    title = a.Title, poster = a.Poster, anime_id = a.Id, day_of_week = a.Ongoing ? a.Weekday : 0,
                    description = a.Description, cats = Cats(a), rating = a.Rating,
                    episode = a.Type == "Фильм" ? "Фильм" : a.Episodes.ToString()
                }),
                anonces = s.Titles.Where(a => a.Status == "announced").Select(Item),
                ongoings = s.Titles.Where(a => a.Ongoing).Select(Item),
                favorites = favs.Select(Item),
                today = todays.OrderBy(a => a.Time).Select(a => new { title = a.Title, poster = a.Poster, anime_id = a.Id })
            };
        }

        static object Catalog(HttpRequest r, ApiState s)
        {
            string type = Q(r, "type"), genre = Q(r, "genre"), year = Q(r, "year"), query = Q(r, "query").Trim();
            int.TryParse(Q(r, "page"), out int page);
            IEnumerable<Anime> list = s.Titles;
            if (type == "ongoing") list = list.Where(a => a.Ongoing);
            if (type == "favorites")
            {
                var u = s.FindByToken(Q(r, "token"));
                lock (s.Sync) list = u == null ? new List<Anime>() : list.Where(a => u.Favorites.Contains(a.Id)).ToList();
            }
            if (genre != "") list = list.Where(a => a.Genres.Contains(genre));
            if (year != "") list = list.Where(a => a.Year.ToString() == year);
            if (query != "") list = list.Where(a => a.Title.Contains(query, StringComparison.OrdinalIgnoreCase) || a.Eng.Contains(query, StringComparison.OrdinalIgnoreCase));
            var all = list.ToList();
            return new
            {
                information = new[] { new { counter = all.Count, image_link = Host(r) + "/posters/", pages = (all.Count + PageSize - 1) / PageSize } },
                data = all.Skip(Math.Max(page, 0) * PageSize).Take(PageSize).Select(Item)
            };
        }

        static IResult Info(HttpRequest r, ApiState s, string id, User u)
        {
            var a = int.TryParse(id, out int n) ? s.FindTitle(n) : null;
            if (a == null) return Results.NotFound();
            var now = s.Clock();
            var monday = now.Date.AddDays(1 - Iso(now));
            bool fav; int last;
            lock (s.Sync) { fav = u != null && u.Favorites.Contains(a.Id); last = u?.LastSeen(a.Id) ?? 0; }
            return Results.Json(new
            {
                data = new[] { new
                {
                    poster = Host(r) + "/posters/" + a.Poster, anime_title = a.Title, eng_title = a.Eng, cats = Cats(a),
                    description = a.Description, director = a.Director ?? "", year = a.Year, episodes_count = a.Episodes,
                    total_episodes = a.Total, is_favorite = fav ? "YES" : "NO", votes = a.Votes, rating = a.Rating, type = a.Type,
                    timer = a.Ongoing ? new DateTimeOffset(NextAiring(a, now)).ToUnixTimeSeconds().ToString() : "none",
                    last_episode = last, day_of_week = a.Ongoing ? a.Weekday : 0,
                    days = Enumerable.Range(0, 7).Select(i => monday.AddDays(i).Day).ToArray()
                } }
            });
        }

        static IResult Similar(HttpRequest r, ApiState s, string id)
        {
            var a = int.TryParse(id, out int n) ? s.FindTitle(n) : null;
            if (a == null) return Results.NotFound();
            var list = s.Titles.Where(b => b.Id != a.Id)
                .Select(b => (b, shared: b.Genres.Intersect(a.Genres).Count())).Where(x => x.shared > 0)
                .OrderByDescending(x => x.shared).ThenBy(x => x.b.Id).Take(10).Select(x => x.b).ToList();
            return Results.Json(new
            {
                information = new[] { new { counter = list.Count, image_link = Host(r) + "/posters/" } },
                data = list.Select(b => new { title = b.Title, poster = b.Poster, anime_id = b.Id, type = b.Type, year = b.Year.ToString() })
            });
        }

        static IResult Episodes(HttpRequest r, ApiState s, string id, User u)
        {
            var a = int.TryParse(id, out int n) ? s.FindTitle(n) : null;
            if (a == null) return Results.NotFound();
            string host = Host(r), video = $"{host}/video/{a.Id}/";
            var k = a.Skip ?? new int[4];
            lock (s.Sync)
                return Results.Json(new
                {
                    information = new[] { new { counter = a.Episodes } },
                    data = Enumerable.Range(1, a.Episodes).Select(e => new
                    {
                        episode_id = e.ToString(), episode_title = e + " серия", screenshot = $"{host}/screens/a{a.Id}_e{e}.png",
                        video480 = $"{video}{e}/480.mp4", video720 = a.Hd ? $"{video}{e}/720.mp4" : "", video1080 = a.Fhd ? $"{video}{e}/1080.mp4" : "",
                        hd_available = a.Hd ? "1" : "0", fhd_available = a.Fhd ? "1" : "0",
                        visibility = u != null && u.HasSeen(a.Id, e) ? "Visible" : "Collapsed", views = s.GetViews(a.Id, e).ToString(),
                        op_start = k[0].ToString(), op_end = k[1].ToString(), en_start = k[2].ToString(), en_end = k[3].ToString()
                    }).ToList()
                });
        }

        static object Schedule(ApiState s)
        {
            int today = Iso(s.Clock());
            var answer = new Dictionary<string, object>();
            for (int d = 1; d <= 7; d++)
                answer[d.ToString()] = s.Titles.Where(a => a.Ongoing && a.Weekday == d).OrderBy(a => a.Time)
                    .Select(a => new { title = a.Title, time = a.Time, anime_id = a.Id, t = d == today ? 1 : 0 }).ToList();
            answer["information"] = new[] { new { today = today.ToString() } };
            return answer;
        }

        static IResult Php(HttpRequest r, ApiState s)
        {
            string action = Q(r, "module") + "/" + Q(r, "action");
            if (action == "user/register") return Results.Text(s.Register(Q(r, "login"), Q(r, "password")));
            if (action == "user/add_saw_anime")
            {
                var a = int.TryParse(Q(r, "anime_id"), out int n) ? s.FindTitle(n) : null;
                if (a == null || !int.TryParse(Q(r, "episode_id"), out int e) || e < 1 || e > a.Episodes) return Results.Text("ERROR");
                s.CountView(a.Id, e, s.FindUser(Q(r, "user")));
                return Results.Text("OK");
            }
            var u = s.FindByToken(Q(r, "token"));
            string device = Q(r, "device_token");
            lock (s.Sync)
                switch (action)
                {
                    case "user_profile/get_info":
                        if (u != null && device != "") u.DeviceToken = device;
                        return Results.Json(new { data = u == null ? new object[0] : new object[] { new { status = u.Status, enable_notification = u.Notify ? "1" : "0" } } });
                    case "user/add_favorite":
                    case "user/delete_favorite":
                        var a = int.TryParse(Q(r, "anime_id"), out int n) ? s.FindTitle(n) : null;
                        if (u == null || a == null) return Results.Text("ERROR");
                        bool was = u.Favorites.Contains(a.Id);
                        if (action == "user/add_favorite") u.Favorites.Add(a.Id); else u.Favorites.Remove(a.Id);
                        return Results.Text(was ? "YES" : "NO");
                    case "user/update_notification":
                        if (u == null) return Results.Text("ERROR");
                        if (Q(r, "notify_status") is "0" or "1") u.Notify = Q(r, "notify_status") == "1";
                        if (device != "") u.DeviceToken = device;
                        return Results.Text("OK");
                }
            return Results.NotFound();
        }

        // One blank white RGB PNG: signature, IHDR, IDAT (zlib), IEND.
        static byte[] BlankPng(int w, int h)
        {
            var raw = new byte[h * (1 + w * 3)];
            for (int i = 0; i < raw.Length; i++) raw[i] = (byte)(i % (1 + w * 3) == 0 ? 0 : 255);
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) zs.Write(raw);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", new byte[] { 0, 0, 0, (byte)w, 0, 0, 0, (byte)h, 8, 2, 0, 0, 0 });
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (var b in body) { crc ^= b; for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1)); }
            s.Write(BE((uint)data.Length)); s.Write(body); s.Write(BE(~crc));
        }

        static byte[] BE(uint v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
    }
}
