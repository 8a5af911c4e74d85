using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;

namespace BRITEVEX.TimeBonuses.API.Service
{
    public static class TimeBonusesServiceExtensions
    {
        /// <summary>
        /// Another version's form of <see cref="ITimeBonusesService.GetSettings"/> (LottoBonusPremiumController's), naming the
        /// gamer whose bonus it is (-1: the user's own). A bonus type's settings are the same whoever owns the bonus: they are
        /// the type's settings of the default configuration.
        /// </summary>
        public static Task<TimeBonusSettingsModelBase> GetSettings(this ITimeBonusesService timeBonusesService,
            BonusTypeId bonusTypeId, long bonusOwnerGamerId)
        {
            return timeBonusesService.GetSettings(bonusTypeId);
        }
    }
}
