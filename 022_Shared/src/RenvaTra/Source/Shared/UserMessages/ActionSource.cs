/*
 * Turns an ActionSource value into a display name and an analytics name. The analytics name is
 * derived from the display name, so renaming a display string also changes what analytics
 * receives.
 */
using System;

namespace BRITEVEX.Shared.UserMessages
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
                default:
                    // Any ActionSource value without a case here throws, and so does
                    // ToAnalyticsName for that value.
                    throw new ArgumentOutOfRangeException("source");
            }
        }

        public static string ToAnalyticsName(this ActionSource source)
        {
            // Spaces become hyphens and the result is lower-cased, so "Bottom Panel In App"
            // becomes "bottom-panel-in-app" and "InApp" becomes "inapp".
            return source.ToFullName().Replace(' ', '-').ToLower();
        }
    }
}
