// Stand-in for the game's servers: the user service's refusals and the session's life. Under maintenance the register
// and login routes answer -16; a login from an app older than MinimalAppVersion (its clientVersion) answers -702, as the
// main server's calls do (their app_version). They answer in the main server's error form ({service: {code,
// error_desc}}), which the login's communicator reads as the error code. A session not used for SessionIdleLimit is
// dropped: the next call with it is answered as a lost session.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public static readonly TimeSpan SessionIdleLimit = TimeSpan.FromMinutes(30);

        // Per session token, when it was last used (or issued).
        private readonly Dictionary<string, DateTime> _sessionsUsedAt = new Dictionary<string, DateTime>();

        private static bool IsRegisterRoute(string route)
        {
            return route.StartsWith("register/") || route == "registration/mobile/accesstoken" || route == "registration";
        }

        private static bool IsLoginRoute(string route)
        {
            return IsRegisterRoute(route) || route == "login" || route == "refresh";
        }

        // The refusal of a request from an app of that version (a register or login request, or the main server's), or
        // null when it is served.
        private string Refusal(string appVersion)
        {
            if (UnderMaintenance)
            {
                return MainError(UnderMaintenanceCode, "under maintenance");
            }
            if (IsOutdated(appVersion))
            {
                return MainError(ForceUpdate, "update required");
            }
            return null;
        }

        // Whether the app's version is older than MinimalAppVersion (their missing parts read as zeros: 1.0 is 1.0.0).
        private bool IsOutdated(string appVersion)
        {
            return appVersion != null && Version.TryParse(Padded(appVersion), out var version) && version < Version.Parse(Padded(MinimalAppVersion));
        }

        private static string Padded(string version)
        {
            var parts = version.Split('.').ToList();
            while (parts.Count < 4)
            {
                parts.Add("0");
            }
            return string.Join(".", parts);
        }

        private void SessionIssued(Player player)
        {
            _sessionsUsedAt[player.SessionToken] = Clock();
        }

        // Whether the player's session is still live; using it keeps it so.
        private bool KeepsSession(Player player)
        {
            var now = Clock();
            if (!_sessionsUsedAt.TryGetValue(player.SessionToken, out var usedAt) || now - usedAt > SessionIdleLimit)
            {
                _sessionsUsedAt.Remove(player.SessionToken);
                player.SessionToken = null;
                return false;
            }
            _sessionsUsedAt[player.SessionToken] = now;
            return true;
        }
    }
}
