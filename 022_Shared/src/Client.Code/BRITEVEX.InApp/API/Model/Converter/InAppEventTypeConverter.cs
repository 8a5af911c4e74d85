/*
 * Maps each in-app event type to the string name sent for it, using a static dictionary that
 * GetEventTypeString looks up.
 */
using System.Collections.Generic;

namespace BRITEVEX.InApp.API.Model.Converter
{
    public static class InAppEventTypeConverter
    {
        public static string GetEventTypeString(InAppEventType inAppEventType)
        {
            // The dictionary indexer throws KeyNotFoundException for any enum value not listed
            // below, so each new event type needs a matching entry.
            return Events[inAppEventType];
        }

        /// <summary>
        /// Static field initializers run before any static member is used, so declaring this after
        /// the method is fine. Some names differ from the member name: SlotoCardsExitGallery maps
        /// to exitingSlotocardsGallery.
        /// </summary>
        private static readonly Dictionary<InAppEventType, string> Events = new Dictionary<InAppEventType, string>()
        {
            {InAppEventType.BackToLobby, "backToLobby"},
            {InAppEventType.PaybackClick, "paybackClick"},
            {InAppEventType.BeforeGoldenSpin, "beforeGoldenSpin"},
            {InAppEventType.PerksPlusPiggy, "perksPlusPiggy"},
            {InAppEventType.PerksPlusMgap, "perksPlusMgap"},
            {InAppEventType.StartGame, "startGame"},
            {InAppEventType.DailyDashLucy, "dailyDashLucy"},
            {InAppEventType.SweepstakesGallery, "sweepstakesGallery"},
            {InAppEventType.ClanLobby, "clanLobby"},
            {InAppEventType.Wall, "wall"},
            {InAppEventType.SlotoCardsExitGallery, "exitingSlotocardsGallery"},
            {InAppEventType.BeforePremiumLottoBonus, "beforePremiumLottoBonus"},
            {InAppEventType.AfterNewsFeed, "afterNewsfeed"},
            {InAppEventType.MachineIconClicked, "machineIconClicked"}
        };
    }
}
