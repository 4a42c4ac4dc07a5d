// Stand-in for the game's level and account server: an HttpListener on 127.0.0.1 answering the
// game's "X.php" requests (a JSON body) from a store kept in memory: accounts and shared levels. Each endpoint has one handler;
// a handler returns the reply text, or throws Refused for an error reply that carries its message.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace LevelServer
{
    public sealed class Account
    {
        public Account(string name, string email, string password)
        {
            Name = name;
            Email = email;
            Password = password;
        }

        public string Name;
        public string Email;
        public string Password;
        public string CreationDate = DateTime.UtcNow.ToString("yyyy-MM-dd");
        public int ProfilePicture;
        /// <summary>The account's cloud data: each field of its last sync, by name.</summary>
        public readonly Dictionary<string, string> CloudData = new Dictionary<string, string>();
        /// <summary>How many password reset emails were asked for.</summary>
        public int ResetEmailsSent;
    }

    /// <summary>
    /// A shared level: its settings are the 14 numbers the game uploads (countries, money, difficulty,
    /// the 7 included units and fire supports, map type, length, weather); likes, favourites and
    /// reports hold each user once.
    /// </summary>
    public sealed class OnlineLevel
    {
        public int Id;
        public Account Creator;
        public string Name;
        public string Description = "";
        public string[] Settings;
        public string Data = "[]";
        public string CreateDate = DateTime.UtcNow.ToString("yyyy-MM-dd");
        public int Views;
        public readonly HashSet<Account> Likes = new HashSet<Account>();
        public readonly HashSet<Account> Favourites = new HashSet<Account>();
        public readonly HashSet<Account> Reports = new HashSet<Account>();
    }

    public sealed class Refused : Exception
    {
        public Refused(string message) : base(message)
        {
        }
    }

    public sealed class Server : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, Func<JObject, string>> handlers;
        /// <summary>Sign-in tokens and auto sign-in tokens, each naming its account.</summary>
        private readonly Dictionary<string, Account> idTokens = new Dictionary<string, Account>();
        private readonly Dictionary<string, Account> autoSignInTokens = new Dictionary<string, Account>();

        public readonly List<Account> Accounts;
        public readonly List<OnlineLevel> Levels = new List<OnlineLevel>();
        /// <summary>The newest level's ID: a deleted level's ID is not given again.</summary>
        private int lastLevelId;
        /// <summary>The endpoints requested, in order.</summary>
        public readonly ConcurrentQueue<string> Received = new ConcurrentQueue<string>();
        /// <summary>The newest application version, sent with each sign-in.</summary>
        public string ApplicationVersion = "4.1.0";

        /// <summary>Starts serving at once; port 0 takes a free port.</summary>
        public Server(int port, params Account[] accounts)
        {
            Accounts = accounts.ToList();
            handlers = new Dictionary<string, Func<JObject, string>>
            {
                ["Server_Status.php"] = body => "OK",
                ["Sign_In.php"] = SignIn,
                ["Auto_Sign_In.php"] = body => SignedIn(Find(autoSignInTokens, body["autoSignInToken"], "Automatic sign-in refused")),
                ["Create_Auto_Sign_In_Token.php"] = body => NewToken(autoSignInTokens, SignedInAccount(body)),
                ["Change_Password.php"] = ChangePassword,
                ["Reset_Password.php"] = ResetPassword,
                ["Sync_Data.php"] = SyncData,
                ["Get_Level_Data.php"] = GetLevelData,
                ["Fetch_Levels.php"] = FetchLevels,
                ["Get_User_Profile.php"] = GetUserProfile,
                ["Edit_Profile.php"] = EditProfile,
                ["User_Report_Level_Fetch.php"] = body => FindLevel(body["levelIDToEdit"]).Reports.Add(SignedInAccount(body)) ? "Level reported" : "Level already reported",
                ["Add_Level_View.php"] = body => (++FindLevel(body["levelID"]).Views).ToString(),
                ["Delete_Level.php"] = DeleteLevel,
                ["Upload_Level.php"] = UploadLevel,
            };
            if (port == 0)
            {
                port = FreePort();
            }
            Address = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Address);
            listener.Start();
            Task.Run(Serve);
        }

        public string Address { get; }

        /// <summary>A port on 127.0.0.1 that nothing listens on now.</summary>
        public static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Dispose() => listener.Close();

        /// <summary>Answers one request at a time, in the order they arrive.</summary>
        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                string endpoint = context.Request.Url.AbsolutePath.TrimStart('/');
                Received.Enqueue(endpoint);
                int status = 200;
                string reply;
                try
                {
                    string text = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    reply = handlers.TryGetValue(endpoint, out var handler)
                        ? handler(string.IsNullOrWhiteSpace(text) ? new JObject() : JObject.Parse(text))
                        : throw new Refused("Unknown request " + endpoint);
                }
                catch (Exception e)
                {
                    status = e is Refused ? 400 : 500;
                    reply = e.Message;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.StatusCode = status;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        private static Account Find(Dictionary<string, Account> tokens, JToken token, string refusal)
        {
            return tokens.TryGetValue((string)token ?? "", out Account account) ? account : throw new Refused(refusal);
        }

        private static string NewToken(Dictionary<string, Account> tokens, Account account)
        {
            string token = Guid.NewGuid().ToString("N");
            tokens[token] = account;
            return token;
        }

        /// <summary>The account that the body's name and sign-in token belong to.</summary>
        private Account SignedInAccount(JObject body)
        {
            Account account = Find(idTokens, body["idtoken"], "Not signed in");
            return account.Name == (string)body["username"] ? account : throw new Refused("Not signed in");
        }

        private Account ByEmail(JToken email) =>
            Accounts.FirstOrDefault(a => string.Equals(a.Email, (string)email, StringComparison.OrdinalIgnoreCase));

        /// <summary>The signed-in user's profile, a new sign-in token and the newest application version.</summary>
        private string SignedIn(Account account)
        {
            return new JObject
            {
                ["username"] = account.Name,
                ["email"] = account.Email,
                ["creationDate"] = account.CreationDate,
                ["profilePicture"] = account.ProfilePicture,
                ["idtoken"] = NewToken(idTokens, account),
                ["applicationVersion"] = ApplicationVersion,
            }.ToString();
        }

        private string SignIn(JObject body)
        {
            Account account = ByEmail(body["email"]);
            return account != null && account.Password == (string)body["password"] ? SignedIn(account) : throw new Refused("Wrong email or password");
        }

        private string ChangePassword(JObject body)
        {
            Account account = SignedInAccount(body);
            string newPassword = (string)body["newPassword"] ?? "";
            if (account.Password != (string)body["currentPassword"])
            {
                throw new Refused("Current password is wrong");
            }
            if (newPassword.Length < 6)
            {
                throw new Refused("New password must have at least 6 characters");
            }
            account.Password = newPassword;
            return "Password changed";
        }

        /// <summary>No email leaves this stand-in: the request is counted on the account.</summary>
        private string ResetPassword(JObject body)
        {
            Account account = ByEmail(body["email"]) ?? throw new Refused("No account with this email");
            account.ResetEmailsSent++;
            return "Reset email sent";
        }

        /// <summary>Keeps every field of the body but the credentials as the account's cloud data.</summary>
        private string SyncData(JObject body)
        {
            Account account = SignedInAccount(body);
            foreach (JProperty field in body.Properties().Where(p => p.Name != "username" && p.Name != "idtoken" && p.Name != "API-SECURITY"))
            {
                account.CloudData[field.Name] = (string)field.Value;
            }
            return "Synced";
        }

        /// <summary>The account's cloud data with the server's time in milliseconds.</summary>
        private string GetLevelData(JObject body)
        {
            var reply = new JObject { ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
            foreach (KeyValuePair<string, string> field in SignedInAccount(body).CloudData)
            {
                reply[field.Key] = field.Value;
            }
            return reply.ToString();
        }

        /// <summary>An account's ID is its place in the list, from 1.</summary>
        private int Id(Account account) => Accounts.IndexOf(account) + 1;

        private OnlineLevel FindLevel(JToken id) => Levels.FirstOrDefault(l => l.Id == (int)id) ?? throw new Refused("No such level");

        /// <summary>
        /// The count of levels that match the search (in the name) and the creator (ID 0: everyone's),
        /// and the first levelsToLoad of them in the sort's order (0 newest, 1 most liked, 2 most
        /// played), each a row: creator ID and name, level ID, name, description, date, the 14
        /// settings, likes, views, the creator's picture, whether the user has favourited and
        /// reported it, and the level's data.
        /// </summary>
        private string FetchLevels(JObject body)
        {
            Account user = SignedInAccount(body);
            int creator = (int)body["creatorID"];
            var found = Levels.Where(l => l.Name.Contains((string)body["search"] ?? "", StringComparison.OrdinalIgnoreCase) && (creator == 0 || Id(l.Creator) == creator))
                .OrderByDescending(l => (string)body["sortBy"] == "1" ? l.Likes.Count : (string)body["sortBy"] == "2" ? l.Views : 0).ThenByDescending(l => l.Id).ToList();
            var rows = found.Take((int)body["levelsToLoad"]).Select(l => new JArray(new[] { Id(l.Creator).ToString(), l.Creator.Name, l.Id.ToString(), l.Name, l.Description, l.CreateDate }
                .Concat(l.Settings).Concat(new object[] { l.Likes.Count, l.Views, l.Creator.ProfilePicture, l.Favourites.Contains(user) ? 1 : 0, l.Reports.Contains(user) ? 1 : 0 }.Select(n => n.ToString()))
                .Append(l.Data)));
            return new JObject { ["count"] = found.Count, ["levels"] = new JArray(rows) }.ToString();
        }

        /// <summary>A creator's page, or without a user ID the signed-in user's own: ID, name, picture, join date and their levels' count, likes and plays.</summary>
        private string GetUserProfile(JObject body)
        {
            int id = body["userID"] == null ? Id(SignedInAccount(body)) : (int)body["userID"];
            Account account = id >= 1 && id <= Accounts.Count ? Accounts[id - 1] : throw new Refused("No such user");
            var levels = Levels.Where(l => l.Creator == account).ToList();
            return new JObject
            {
                ["userID"] = id,
                ["username"] = account.Name,
                ["profilePicture"] = account.ProfilePicture,
                ["creationDate"] = account.CreationDate,
                ["levelsCreated"] = levels.Count,
                ["totalLikes"] = levels.Sum(l => l.Likes.Count),
                ["totalPlays"] = levels.Sum(l => l.Views),
            }.ToString();
        }

        /// <summary>Likes or favourites a level (LikeValue "1") or takes it back (any other value).</summary>
        private string EditProfile(JObject body)
        {
            Account account = SignedInAccount(body);
            var likes = (JObject)body["UserLikes"];
            OnlineLevel level = FindLevel(likes["LikedLevelID"] ?? likes["FavoritedLevelID"]);
            var users = likes["LikedLevelID"] != null ? level.Likes : level.Favourites;
            if ((string)likes["LikeValue"] == "1")
            {
                users.Add(account);
            }
            else
            {
                users.Remove(account);
            }
            return "Profile updated";
        }

        private string DeleteLevel(JObject body)
        {
            OnlineLevel level = FindLevel(body["levelID"]);
            if (level.Creator != SignedInAccount(body))
            {
                throw new Refused("Only the creator may delete a level");
            }
            Levels.Remove(level);
            return "Level deleted";
        }

        private string UploadLevel(JObject body)
        {
            var level = new OnlineLevel
            {
                Id = lastLevelId = Math.Max(lastLevelId, Levels.Select(l => l.Id).DefaultIfEmpty().Max()) + 1,
                Creator = SignedInAccount(body),
                Name = (string)body["levelName"],
                Description = (string)body["levelDescription"],
                Settings = ((string)body["levelSettings"]).Split(','),
                Data = (string)body["levelData"],
            };
            if (string.IsNullOrWhiteSpace(level.Name) || level.Settings.Length != 14)
            {
                throw new Refused("A level needs a name and its 14 settings");
            }
            Levels.Add(level);
            return level.Id.ToString();
        }
    }
}
