/*
 * Gives each ActionSource a readable name and derives the analytics name from it, so both names
 * come from the same switch.
 */
using System;

namespace BRITEVEX.InApp.API.UserMessages
{
    public static class ActionSourceExt
    {
        public static string ToFullName(this ActionSource source)
        {
            switch (source)
            {
                case ActionSource.InApp:
                    return "InApp";
                case ActionSource.LobbyBanner:
                    return "Lobby Banner";
                case ActionSource.HotToday:
                    return "Hot Today";
                case ActionSource.BottomPanelInApp:
                    return "Bottom Panel In App";
                case ActionSource.AlbumBanner:
                    return "Collectibles banner";
                case ActionSource.NewsFeed:
                    return "News Feed";
                case ActionSource.ClanLobby:
                    return "Clan Lobby Banner";
                case ActionSource.ArenaTopPanel:
                    return "Arena Top Panel";
                case ActionSource.TopPanelMenu:
                    return "Top Panel Menu";
                default:
                    // Any value not listed, including a newly added enum member, throws here, and
                    // so ToAnalyticsName fails for it too.
                    throw new ArgumentOutOfRangeException("source");
            }
        }

        public static string ToAnalyticsName(this ActionSource source)
        {
            // Replaces spaces with hyphens and then lowercases, using the current culture.
            // BottomPanelInApp gives "Bottom Panel In App", then "bottom-panel-in-app".
            return source.ToFullName().Replace(' ', '-').ToLower();
        }
    }
}
