/*
 * Extension methods that turn a BoosterTypes value into its lower-case name or its localized full
 * name.
 */
using BRITEVEX.Shared.API.Model.Payments;
using System;
using BRITEVEX.Shared.Resources;


namespace BRITEVEX.Shared.Boosters.Models
{
    public static class BoosterTypesExt
    {
        public static string ToLowerString(this BoosterTypes boosterType)
        {
            // Lower-cases the enum name using the current culture's rules.
            return boosterType.ToString().ToLower();
        }

        public static string ToFullName(this BoosterTypes boosterType)
        {
            // Only two types have a full name; any other value throws.
            switch (boosterType)
            {
                case BoosterTypes.LevelBlast:
                    return AppResources.Booster_LevelBlastFullName;
                case BoosterTypes.WhiteWedgeBonanza:
                    return AppResources.Booster_BonanzaFullName;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
