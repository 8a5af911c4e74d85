/*
 * Subclass of the TimeBonuses model with the same name. It passes every constructor argument to
 * the base unchanged and adds one read-only alias.
 */
using BRITEVEX.TimeBonuses.API.Model.MegaBonus.Settings;

namespace BRITEVEX.MegaBonus.Api.Model
{
    public class MegaBonusSettingsModel : BRITEVEX.TimeBonuses.API.Model.MegaBonus.Settings.MegaBonusSettingsModel
    {
        public MegaBonusSettingsModel(MegaBonusWedge[] wedges, double baseMultiplier, double maxAmount, double prasMultiplier)
            : base(wedges, baseMultiplier, maxAmount, prasMultiplier)
        {
        }

        /// <summary>
        /// This is recomputed from the base MaxAmount on each read, so the two never differ.
        /// </summary>
        public double MaxMegaBonusValue => MaxAmount;
    }
}
