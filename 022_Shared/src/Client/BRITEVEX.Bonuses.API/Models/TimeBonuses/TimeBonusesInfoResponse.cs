/*
 * Combined time bonuses info as an IDto.
 */
using SYDENOR.Common.Dto;

namespace BRITEVEX.Bonuses.API.Models.TimeBonuses
{
    public class TimeBonusesInfoResponse : IDto
    {
        /// <summary>
        /// WithError is a shared instance whose three parts are all null.
        /// </summary>
        public static readonly TimeBonusesInfoResponse WithError = new TimeBonusesInfoResponse();

        public CurrentBonusInfoDto currentBonus;
        public SpecialBonusInfoDto specialBonusInfo;
        public LottoBonusInfoDto lottoBonusInfo;
    }
}
