using BRITEVEX.TimeBonuses.API.Model.MegaBonus.Settings;

namespace BRITEVEX.MegaBonus.Api.Model
{
    /// <summary>
    /// The mega bonus settings as the MegaBonus module's service (IMegaBonusService) hands them out: the time bonuses'
    /// mega bonus settings (wedges, multipliers, the largest amount), with the largest amount under the name the
    /// level-up model reads (MaxMegaBonusValue).
    /// </summary>
    public class MegaBonusSettingsModel : BRITEVEX.TimeBonuses.API.Model.MegaBonus.Settings.MegaBonusSettingsModel
    {
        public MegaBonusSettingsModel(MegaBonusWedge[] wedges, double baseMultiplier, double maxAmount, double prasMultiplier)
            : base(wedges, baseMultiplier, maxAmount, prasMultiplier)
        {
        }

        public double MaxMegaBonusValue => MaxAmount;
    }
}
