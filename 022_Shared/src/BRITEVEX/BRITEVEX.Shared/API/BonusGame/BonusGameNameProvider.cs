/*
 * Maps bonus game type keys, each ending in "_mfe", to display names through a fixed static
 * dictionary.
 */
using System.Collections.Generic;

namespace BonusGame.Api
{
    public static class BonusGameNameProvider
    {
        /// <summary>
        /// Keys use the dictionary's default case-sensitive comparer. A display name need not match
        /// its key, as with "AmazeMeDice_mfe" giving "Lucky Dice".
        /// </summary>
        private static readonly Dictionary<string, string> MfeToMessageMap = new Dictionary<string, string>
        {
            {"ArcDeTriomphe_mfe", "Arc De Triomphe"},
            {"Bastille_mfe", "Bastille"},
            {"EiffelTower_mfe", "Eiffel Tower"},
            {"LaRouge_mfe", "La Rouge"},
            {"NotreDame_mfe", "Notre Dame"},
            {"Smashomania_mfe", "Smashomania"},
            {"Smasholoco_mfe", "Smasholoco"},
            {"AmazeMeDice_mfe", "Lucky Dice"},
            {"MirrorMeIfYouCan_mfe", "Mirror Me If You Can"},
            {"MedusaMagicMirror_mfe", "Medusa Magic 2"},
            {"RoyalFlip_mfe", "Royal Flip"},
            {"FancyWheels_mfe", "Fancy Wheels"}	
        };

        /// <summary>
        /// For unknown types this returns false and leaves gameName null; a null gameType throws
        /// ArgumentNullException.
        /// </summary>
        public static bool TryGetNameByType(string gameType, out string gameName)
        {
            return MfeToMessageMap.TryGetValue(gameType, out gameName);
        }
    }
}
