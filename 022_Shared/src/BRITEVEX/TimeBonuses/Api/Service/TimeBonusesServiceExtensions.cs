/*
 * Extension on ITimeBonusesService that adds a GetSettings overload taking a bonus type and a
 * gamer id, and forwards the call to the service's GetSettings by bonus type.
 */
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.API.Model;

namespace BRITEVEX.TimeBonuses.API.Service
{
    public static class TimeBonusesServiceExtensions
    {
        public static Task<TimeBonusSettingsModelBase> GetSettings(this ITimeBonusesService timeBonusesService,
            BonusTypeId bonusTypeId, long bonusOwnerGamerId)
        {
            return timeBonusesService.GetSettings(bonusTypeId);
        }
    }
}
