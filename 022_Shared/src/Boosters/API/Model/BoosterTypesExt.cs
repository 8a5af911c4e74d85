/*
 * Turns a BoosterType into a lowercase identifier or a localized full name.
 */
using System;
using BRITEVEX.TextResources;
using XLog;

namespace BRITEVEX.Boosters.API.Model
{
    public static class BoosterTypesExt
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("BoosterTypesExt");

        public static string ToLowerString(this BoosterType boosterType)
        {
            // Lowercases the enum member name, so LevelBoom becomes "levelboom". ToLower follows
            // the current culture.
            return boosterType.ToString().ToLower();
        }

        public static string ToFullName(this BoosterType boosterType)
        {
            switch (boosterType)
            {
                case BoosterType.LevelBoom:
                    return AppResources.Booster_LevelBoomFullName;
                case BoosterType.MegaBonanza:
                    return AppResources.Booster_BonanzaFullName;
                case BoosterType.StarDice:
                    return AppResources.Booster_StarDiceFullName;
                // Any type without a mapped resource is logged as an error and gives an empty
                // string instead of throwing.
                default:
                    Log.Error($"The value \"{boosterType}\" is not supported as booster type ID.");
                    return string.Empty;
            }
        }
    }
}
