/*
 * Mega bonus settings: wedges plus a base multiplier, a maximum amount and a second multiplier,
 * all fixed at construction; the wedge array is stored as passed.
 */
namespace BRITEVEX.TimeBonuses.API.Model.MegaBonus.Settings
{
    public class MegaBonusSettingsModel : TimeBonusSettingsModelBase
    {
        public readonly MegaBonusWedge[] Wedges;
        public readonly double BaseMultiplier;
        public readonly double MaxAmount;
        public readonly double PrasMultiplier;

        public MegaBonusSettingsModel(MegaBonusWedge[] wedges, double baseMultiplier, double maxAmount, double prasMultiplier)
        {
            Wedges = wedges;
            BaseMultiplier = baseMultiplier;
            MaxAmount = maxAmount;
            PrasMultiplier = prasMultiplier;
        }

        /// <summary>
        /// Shared fallback with no wedges and every number zero.
        /// </summary>
        public static readonly MegaBonusSettingsModel Empty = new MegaBonusSettingsModel(new MegaBonusWedge[0], 0, 0, 0);
    }
}
