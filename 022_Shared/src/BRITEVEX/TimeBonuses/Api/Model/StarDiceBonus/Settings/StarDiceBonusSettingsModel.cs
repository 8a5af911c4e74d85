/*
 * Immutable star dice settings: the array of dice faces and a maximum multiplier.
 */
namespace BRITEVEX.TimeBonuses.API.Model.StarDiceBonus.Settings
{
    public class StarDiceBonusSettingsModel : TimeBonusSettingsModelBase
    {
        public readonly StarDiceFace[] DiceFaces;
        public readonly double MaxMultiplier;

        public StarDiceBonusSettingsModel(StarDiceFace[] diceFaces, double maxMultiplier)
        {
            DiceFaces = diceFaces;
            MaxMultiplier = maxMultiplier;
        }

        /// <summary>
        /// Empty uses a zero-length face array rather than null, so its DiceFaces can be enumerated
        /// without a null check.
        /// </summary>
        public static readonly StarDiceBonusSettingsModel Empty = new StarDiceBonusSettingsModel(new StarDiceFace[0], 0);
    }
}
