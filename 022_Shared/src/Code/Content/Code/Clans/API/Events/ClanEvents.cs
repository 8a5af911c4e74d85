/*
 * String keys for clan event bus events, each value equal to its constant's name, so senders and
 * listeners match on the same literal.
 */
namespace BRITEVEX.Clans.API.Events
{
    public static class ClanEventBusEvents
    {
        public const string JoinClanDeeplinkProccesing = "JoinClanDeeplinkProccesing";
        public const string ClanArenaStarted = "ClanArenaStarted";
        public const string ClanArenaStopped = "ClanArenaStopped";
        /// <summary>
        /// Unlike its neighbours this is a static field, not a const, so it is read at run time and
        /// cannot be used as a switch case label.
        /// </summary>
        public static string OpenClanArena = "OpenClanArena";
        public const string ClanUserInfoUpdated = "ClanUserInfoUpdated";
        public const string ClanSearch = "ClanSearch";
        public const string CloseClanArena = "CloseClanArena";
    }
}
