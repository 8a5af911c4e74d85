/*
 * Maps each in-app event type to the string name the server expects, using a fixed dictionary.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.API
{
    public static class InAppEventTypeConverter
    {
        public static string GetEventTypeString(InAppEventType inAppEventType)
        {
            // Uses the dictionary indexer, so any InAppEventType value missing from the table
            // throws KeyNotFoundException instead of returning null.
            return Events[inAppEventType];
        }

        // ReSharper disable StringLiteralTypo
        private static readonly Dictionary<InAppEventType, string> Events = new Dictionary<InAppEventType, string>
        {
            {InAppEventType.BackToLobby, "backToLobby"},
            {InAppEventType.PaybackClick, "paybackClick"},
            {InAppEventType.BeforeGoldenSpin, "beforeGoldenSpin"},
            {InAppEventType.PerksPlusPiggy, "perksPlusPiggy"},
            {InAppEventType.PerksPlusMgap, "perksPlusMgap"},
            {InAppEventType.StartGame, "startGame"},
            {InAppEventType.DailyDashLucy, "dailyDashLucy"},
            {InAppEventType.SweepstakesGallery, "sweepstakesGallery"}
        };
        // ReSharper restore StringLiteralTypo
    }
}
