/*
 * Time bonuses reply; BonusPurchaseRecoverService checks currentBonus for null.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.Bonuses.API.Models.TimeBonus
{
    public class TimeBonusesInfoResponse : IDto
    {
        public CurrentBonusInfoDto currentBonus;
    }
}
