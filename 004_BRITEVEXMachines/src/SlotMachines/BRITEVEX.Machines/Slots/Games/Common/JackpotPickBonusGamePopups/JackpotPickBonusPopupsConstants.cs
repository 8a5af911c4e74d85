/*
 * Shared identifiers for the jackpot pick bonus popups, plus the table that maps a popup "type"
 * value to the scene path the popup is built from.
 */
using System.Collections.Generic;
namespace BRITEVEX.Machines.Slots.Games.Common.JackpotPickBonusGamePopups
{
    public static class JackpotPickBonusPopupsConstants
    {
        public const string BonusGamePopupAnimationChannelId = "BonusGamePopupAnimationChannelId";

        public const string ShowBonusGamePopupEvent = "ShowBonusGamePopupEvent";

        /// <summary>
        /// Keys must match the "type" entry of the popup data exactly. A type that is not listed
        /// makes the initialize command throw KeyNotFoundException.
        /// </summary>
        public static Dictionary<string, string> TypeToPathMapping = new Dictionary<string, string>
        {
            { "MiniGameEnd", "slot/popups/bonusGameFinal/scene.object" },
            { "MINI_JACKPOT", "slot/popups/jackpotWin/mini.object" },
            { "MINOR_JACKPOT", "slot/popups/jackpotWin/minor.object" },
            { "MAJOR_JACKPOT", "slot/popups/jackpotWin/major.object" },
            { "GRAND_JACKPOT", "slot/popups/jackpotWin/grand.object" }
        };
    }
}
