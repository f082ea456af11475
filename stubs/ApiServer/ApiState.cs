// Stand-in for the app's web API (api.media-portal.example): the seed titles and, in memory,
// everything users did (accounts, favourites, seen episodes, views, device tokens, notification switch).
using System.Text.Json;

namespace ApiServer
{
    public class Anime
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Eng { get; set; }
        public string[] Genres { get; set; }
        public int Year { get; set; }
        public string Type { get; set; }
        public string Status { get; set; }   // ongoing, released, announced
        public int Weekday { get; set; }     // 1 Monday … 7 Sunday, ongoing titles only
        public string Time { get; set; }     // "HH:mm" of airing
        public int Episodes { get; set; }
        public int Total { get; set; }
        public bool Hd { get; set; }
        public bool Fhd { get; set; }
        public string Director { get; set; }
        public string Rating { get; set; }
        public int Votes { get; set; }
        public int[] Skip { get; set; }      // op_start, op_end, en_start, en_end (seconds)
        public string Description { get; set; }
        public bool Ongoing => Status == "ongoing";
        public string Poster => $"a{Id}.png";
    }

    public class User
    {
        public string Login { get; init; }
        public string Password { get; init; }
        public string Token { get; init; }
        public string Status { get; internal set; } = "user";
        public string DeviceToken { get; internal set; } = "";
        public bool Notify { get; internal set; }
        public HashSet<int> Favorites { get; } = new();
        public Dictionary<int, SortedSet<int>> Seen { get; } = new();   // anime id -> episode numbers
        public int LastSeen(int animeId) => Seen.TryGetValue(animeId, out var s) && s.Count > 0 ? s.Max : 0;
        public bool HasSeen(int animeId, int episode) => Seen.TryGetValue(animeId, out var s) && s.Contains(episode);
    }

    public class ApiState
    {
        readonly Dictionary<string, User> users = new(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<(int, int), int> views = new();
        public object Sync { get; } = new();
        public IReadOnlyList<Anime> Titles { get; }
        public bool RegistrationOpen { get; set; } = true;
        public Func<DateTime> Clock { get; set; } = () => DateTime.Now;   // local time

        public ApiState(string dataDir = null)
        {
            dataDir ??= new[] { AppContext.BaseDirectory, Path.GetDirectoryName(typeof(ApiState).Assembly.Location) }
                .Select(d => Path.Combine(d, "data")).First(Directory.Exists);
            var opt = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
            Titles = Directory.GetFiles(dataDir, "*.json")
                .SelectMany(f => JsonSerializer.Deserialize<List<Anime>>(File.ReadAllText(f), opt))
                .OrderBy(a => a.Id).ToList();
        }

        public IReadOnlyList<User> Users { get { lock (Sync) return users.Values.ToList(); } }
        public User FindUser(string login) { lock (Sync) return login != null && users.TryGetValue(login, out var u) ? u : null; }
        public User FindByToken(string token) { lock (Sync) return string.IsNullOrEmpty(token) ? null : users.Values.FirstOrDefault(u => u.Token == token); }
        public Anime FindTitle(int id) => Titles.FirstOrDefault(a => a.Id == id);
        public int GetViews(int animeId, int episode) { lock (Sync) return views.GetValueOrDefault((animeId, episode)); }

        // For tests only: no request changes a status.
        public bool SetStatus(string login, string status)
        {
            lock (Sync) { var u = FindUser(login); if (u != null) u.Status = status; return u != null; }
        }

        internal string Register(string login, string password)
        {
            lock (Sync)
            {
                if (!RegistrationOpen) return "NOT_AVAILABLE";
                if (string.IsNullOrEmpty(login) || string.IsNullOrEmpty(password)) return "ERROR";
                if (users.TryGetValue(login, out var u)) return u.Password == password ? "loggedin_" + u.Token : "ERROR";
                u = new User { Login = login, Password = password, Token = Guid.NewGuid().ToString("N") };
                users[login] = u;
                return "registred_" + u.Token;
            }
        }

        internal void CountView(int animeId, int episode, User seenBy)
        {
            lock (Sync)
            {
                views[(animeId, episode)] = views.GetValueOrDefault((animeId, episode)) + 1;
                if (seenBy == null) return;
                if (!seenBy.Seen.TryGetValue(animeId, out var s)) seenBy.Seen[animeId] = s = new SortedSet<int>();
                s.Add(episode);
            }
        }
    }
}
