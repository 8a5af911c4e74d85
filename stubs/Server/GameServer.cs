// Stand-in for the game's servers (config, guest login, lobby and machines, spins, bonuses): a small HTTP server
// on 127.0.0.1 that answers the routes the client's RpcAddresses call. Each answer is computed from its request
// and the players' state it keeps (balance changes with bets, wins and bonuses; a spin's stops come from a random
// generator seeded per request). Nothing is fixed in advance except the rules in the constants below.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer : IDisposable
    {
        // The server's error codes (the client maps -702 to ForceUpdateException, -16 to ServerUnderMaintenanceException,
        // relogs in on -11, a lost session; -2 is a bonus already collected or not ready yet, as ServerErrorRegistry reads it).
        public const long UnknownCommand = -1;
        public const long InvalidSession = -11;
        public const long NotEnoughCoins = -7;
        public const long BonusNotReady = -2;
        public const long ForceUpdate = -702;
        public const long UnderMaintenanceCode = -16;

        public const int SymbolsCount = 8;
        public static readonly double[] BetValues = { 10, 20, 50, 100, 200, 500, 1000 };

        private readonly HttpListener _listener = new HttpListener();
        private readonly ConcurrentDictionary<string, Player> _players = new ConcurrentDictionary<string, Player>();
        private readonly object _lock = new object();
        private int _nextUserId = 1000;
        private Task _loop;

        public GameServer(int port = 0)
        {
            Port = port == 0 ? FreePort() : port;
            BaseUrl = "http://127.0.0.1:" + Port + "/";
            _listener.Prefixes.Add(BaseUrl);
        }

        public int Port { get; }

        public string BaseUrl { get; }

        public string MinimalAppVersion { get; set; } = "1.0.0";

        public bool UnderMaintenance { get; set; }

        public Func<DateTime> Clock { get; set; } = () => DateTime.UtcNow;

        /// <summary>Raised after each answer: the request's path (and its command, if it names one) and the answer's status (the start prints them).</summary>
        public event Action<string, int> Served;

        public GameServer Start()
        {
            _listener.Start();
            _loop = Task.Run(Loop);
            return this;
        }

        public void Dispose()
        {
            _proxy?.Stop();
            if (_listener.IsListening)
            {
                _listener.Stop();
            }
            _listener.Close();
        }

        private static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private async Task Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync().ConfigureAwait(false);
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                catch (HttpListenerException)
                {
                    return;
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
                _ = Task.Run(() => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            if (IsDataRoute(context.Request.Url.AbsolutePath))
            {
                ServeData(context);
                return;
            }
            int status = 200;
            string body;
            string command = null;
            try
            {
                var request = ReadRequest(context.Request);
                request.TryGetValue("cmd", out command);
                // The session as the newer calls send it: in the headers (HeaderParametersHttpClientConfigurator).
                foreach (var header in new[] { "session_id", "user_id" })
                {
                    if (!request.ContainsKey(header) && context.Request.Headers[header] != null)
                    {
                        request[header] = context.Request.Headers[header];
                    }
                }
                lock (_lock)
                {
                    body = Answer(context.Request.Url.AbsolutePath, request, out status);
                }
            }
            catch (Exception e)
            {
                status = 500;
                body = JsonSerializer.Serialize(new { error = e.Message });
            }
            var bytes = Encoding.UTF8.GetBytes(body);
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            Served?.Invoke(context.Request.Url.AbsolutePath + (command == null ? "" : " " + command), status);
        }

        // The request's fields: the query, then a form or JSON body.
        private static Dictionary<string, string> ReadRequest(HttpListenerRequest request)
        {
            var fields = ParseForm(request.Url.Query.TrimStart('?'));
            if (!request.HasEntityBody)
            {
                return fields;
            }
            string text;
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
            {
                text = reader.ReadToEnd();
            }
            var json = text.TrimStart();
            if (json.StartsWith("{"))
            {
                foreach (var property in JsonNode.Parse(json).AsObject())
                {
                    fields[property.Key] = property.Value == null ? null
                        : property.Value.GetValueKind() == JsonValueKind.String ? property.Value.GetValue<string>() : property.Value.ToJsonString();
                }
                return fields;
            }
            foreach (var pair in ParseForm(text))
            {
                fields[pair.Key] = pair.Value;
            }
            return fields;
        }

        private static Dictionary<string, string> ParseForm(string text)
        {
            var fields = new Dictionary<string, string>(StringComparer.Ordinal);
            foreach (var part in text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var index = part.IndexOf('=');
                var key = Uri.UnescapeDataString((index < 0 ? part : part.Substring(0, index)).Replace('+', ' '));
                fields[key] = index < 0 ? string.Empty : Uri.UnescapeDataString(part.Substring(index + 1).Replace('+', ' '));
            }
            return fields;
        }

        private string Answer(string path, Dictionary<string, string> request, out int status)
        {
            status = 200;
            var route = path.Trim('/');
            if (route.EndsWith("stages.php") || route.EndsWith("stages.yml"))
            {
                return Json(new { stages = new[] { new { name = "local", status = "up", configUrl = BaseUrl + "config/prod.json" } } });
            }
            if (route.Contains("config/"))
            {
                return Config();
            }
            // A guest registers its device (register/<platform>); a Facebook user its access token.
            // A guest's account joined to a Facebook user: the access token registers into the guest's account from then on.
            if (route == "registration/mobile/merge")
            {
                var guest = Find(p => p.LoginToken != null && p.LoginToken == Get(request, "loginToken"));
                var socialKey = Get(request, "facebookAccessToken") ?? Get(request, "oneConnectAccessToken");
                if (guest == null || socialKey == null)
                {
                    status = 401;
                    return Json(new { error = "unknown token" });
                }
                foreach (var other in _players.Values.Where(p => p != guest && (p.DeviceKey == socialKey || p.SocialKey == socialKey)).ToList())
                {
                    _players.TryRemove(other.UserId, out _);
                }
                guest.SocialKey = socialKey;
                guest.SocialId = Get(request, "snId") ?? guest.SocialId;
                return Json(new { loginToken = guest.LoginToken });
            }
            if (IsLoginRoute(route) && Refusal(Get(request, "clientVersion")) is string refusal)
            {
                return refusal;
            }
            // A OneConnect player registers its OneConnect token (the user service's OneConnect "registration").
            if (IsRegisterRoute(route))
            {
                return Json(new { loginToken = Register(request).LoginToken });
            }
            if (route == "login" || route == "refresh")
            {
                var player = route == "login"
                    ? Find(p => p.LoginToken != null && p.LoginToken == Get(request, "loginToken"))
                    : Find(p => p.RefreshToken != null && p.RefreshToken == Get(request, "refreshToken"));
                if (player == null)
                {
                    status = 401;
                    return Json(new { error = "unknown token" });
                }
                player.SessionToken = NewSessionToken(player);
                SessionIssued(player);
                player.RefreshToken = NewToken();
                return LoginAnswer(player);
            }
            if (route.StartsWith("bonusservice/"))
            {
                return Bonus(route.Substring("bonusservice/".Length), request);
            }
            if (route == "events")
            {
                return KeepEvents(request);
            }
            if (route == "web/createCoupon.do")
            {
                return CreateSharingCoupon(request);
            }
            if (route.StartsWith("contests/"))
            {
                return Contest(route.Substring("contests/".Length), request);
            }
            if (IsGoodsRoute(route))
            {
                return Goods(route, request);
            }
            if (request.ContainsKey("cmd"))
            {
                return Main(request);
            }
            if (IsLobbyRoute(route))
            {
                return Lobby(route, request);
            }
            status = 404;
            return Json(new { error = "no route " + path });
        }

        // The stage's dynamic config: every server the client calls is this one.
        private string Config()
        {
            return Json(new
            {
                config = new { version = "99.0.0" },
                stage_data = new
                {
                    vs_server_path = BaseUrl,
                    capi_server_path = BaseUrl,
                    coupon_server_path = BaseUrl,
                    time_bonuses_server_path = BaseUrl,
                    bonus_legacy_path = BaseUrl,
                    bonus_frontend_server_path = BaseUrl,
                    bonuscore_service_path = BaseUrl,
                    welcome_bonus_service_path = BaseUrl,
                    user_score_service_path = BaseUrl,
                    shiny_wand_service_path = BaseUrl,
                    log_service_url = BaseUrl + "log",
                    maintenance_url = BaseUrl + "maintenance",
                    data_path = BaseUrl + "data/",
                    icons_path = "icons/{0}/{1}.png",
                    machine_unlock_background_path = "unlock/{0}/{1}.png",
                    remote_resources_path = "resources/",
                    remote_resource_definitions_path = BaseUrl + "data/resources.json"
                },
                other = new { assets_cache_id = AssetsCacheId },
                event_streaming = new { service_url = BaseUrl + "events", facility = "renvatra", sub_group_percent = new string[0] },
                // the lobby's load reads the machines cleaner's settings (MachinesCleanerSettings): off, two weeks
                machines_cleaner = new { min_available_machines = 6, sticky_machines = new int[0], is_settings_enabled = false, expiration_period = "14:00:00" },
                // the contests (TournamaniaService, the lobby's tournament popup): open to guests from level 1, the lists polled each minute
                tournamania = new { available_in_sa = true, min_level = 1, arena_recheck_ms = 60000, arena_history_recheck_ms = 60000, after_contest_end_win_polling_ms = 5000 },
                // a Facebook player's invite and send-gifts popups (FriendsAndGiftsTriggerSettings), each at most once a day. value chosen
                invite_friends_send_gifts = new { invite_friends_trigger_cooldown = 24, send_gifts_trigger_cooldown = 24 }
            });
        }

        // A guest registers by its device, a social user by its access token: the same key gets the same account back.
        private Player Register(Dictionary<string, string> request)
        {
            var deviceKey = Get(request, "guid") ?? Get(request, "androidId") ?? Get(request, "udid")
                ?? Get(request, "facebookAccessToken") ?? Get(request, "accessToken") ?? NewToken();
            var snId = Get(request, "snId");
            var player = Find(p => p.DeviceKey == deviceKey || p.SocialKey == deviceKey || snId != null && p.SocialId == snId);
            if (player == null)
            {
                player = new Player { UserId = (_nextUserId++).ToString(), DeviceKey = deviceKey, SocialId = snId, NextBonusAt = Clock(), RegisteredAt = Clock(), WelcomeBonus = Player.WelcomeCoins };
                player.AddMessage(1, 1, Clock());
                _players[player.UserId] = player;
            }
            player.LoginToken = NewToken();
            return player;
        }

        // The main server: form requests naming their command; answers as {result, service}.
        private string Main(Dictionary<string, string> request)
        {
            if (Refusal(Get(request, "app_version")) is string refusal)
            {
                return refusal;
            }
            var player = SessionPlayer(request);
            if (player == null)
            {
                return MainError(InvalidSession, "invalid session");
            }
            switch (Get(request, "cmd"))
            {
                case "GET_USER_INFO":
                    return MainResult(UserInfo(player));
                case "START_GAME":
                case "SPIN":
                case "START_BONUS_GAME":
                case "BONUS_ACTION_PROCESS":
                case "BONUS_GAME_RESTORE_IGNORED":
                case "GET_SPIN_MINI_GAME_WIN":
                    return MachineCommand(player, request);
                case "collect_coupon":
                    return GainGift(player, request);
                case "collect_all_coupons":
                    return GainAllCoins(player);
                case "create_event_coupon":
                    return CreateEventCoupon(player, request);
                case "UPDATE_REMINDER_TS":
                    return UpdateReminder(player);
                case "SEND_FRIEND_PASSING_PUSH":
                    return SendFriendPassingPush(player, request);
                default:
                    return MainError(UnknownCommand, "unknown command");
            }
        }

        private object UserInfo(Player player)
        {
            return new
            {
                balance = player.Balance,
                experience = player.Experience,
                level = player.Level,
                // a guest gives no names: "Guest" (value chosen)
                first_name = player.FirstName ?? "Guest",
                last_name = player.LastName ?? string.Empty,
                next_level_experience = player.NextLevelExperience,
                prev_level_experience = player.PreviousLevelExperience,
                is_payer = player.IsPayer
            };
        }

        // The bonus service: answers as {result, code}. The hourly bonus is ready once its period has passed (the others in GameServer.Bonuses.cs).
        private string Bonus(string method, Dictionary<string, string> request)
        {
            var player = SessionPlayer(request);
            if (player == null)
            {
                return Json(new { code = InvalidSession });
            }
            var now = Clock();
            switch (method)
            {
                case "getBonusSettings.do":
                    return BonusSettings(player, request);
                case "checkForHourlyBonus.do":
                    return Json(new { code = 0, result = BonusInfo(player, now) });
                case "collectBonus.do":
                    return CollectBonus(player, request, now);
                default:
                    return Bonuses(player, method, request, now) ?? Json(new { code = UnknownCommand });
            }
        }

        private Player SessionPlayer(Dictionary<string, string> request)
        {
            var session = Get(request, "session_id");
            return session == null ? null : Find(p => p.SessionToken == session && KeepsSession(p));
        }

        private Player Find(Func<Player, bool> match)
        {
            return _players.Values.FirstOrDefault(match);
        }

        private static string Get(Dictionary<string, string> request, string key)
        {
            return request.TryGetValue(key, out var value) && !string.IsNullOrEmpty(value) ? value : null;
        }

        private static int GetInt(Dictionary<string, string> request, string key)
        {
            return int.TryParse(Get(request, key), out var value) ? value : 0;
        }

        // A stable seed (FNV-1a) of the request: the same player's same spin on the same machine stops the same way.
        private static int Seed(string text)
        {
            unchecked
            {
                var hash = (int)2166136261;
                foreach (var c in text)
                {
                    hash = (hash ^ c) * 16777619;
                }
                return hash;
            }
        }

        private static string NewToken()
        {
            return Guid.NewGuid().ToString("N");
        }

        // The login service's session token is a JWT whose payload names the user and the session (as the client's
        // LoginServiceAdapter reads it); unsigned here.
        private static string NewSessionToken(Player player)
        {
            Func<string, string> part = text => Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            return part("{\"alg\":\"none\"}") + "." + part(JsonSerializer.Serialize(new { userId = player.UserId, sessionId = NewToken() })) + ".";
        }

        private static string MainResult(object result)
        {
            return Json(new { result, service = new { code = 0 } });
        }

        private static string MainError(long code, string description)
        {
            return Json(new { service = new { code, error_desc = description } });
        }

        private static string Json(object value)
        {
            return JsonSerializer.Serialize(value);
        }
    }
}
