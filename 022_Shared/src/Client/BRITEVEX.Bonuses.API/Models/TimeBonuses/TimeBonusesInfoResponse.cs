using SYDENOR.Common.Dto;

namespace BRITEVEX.Bonuses.API.Models.TimeBonuses
{
    // The time bonuses' state in one answer (the newer form of Models.TimeBonus' response: it also carries the
    // special and lotto bonus info). WithError is the answer callers substitute when the request fails.
    public class TimeBonusesInfoResponse : IDto
    {
        public static readonly TimeBonusesInfoResponse WithError = new TimeBonusesInfoResponse();

        public CurrentBonusInfoDto currentBonus;
        public SpecialBonusInfoDto specialBonusInfo;
        public LottoBonusInfoDto lottoBonusInfo;
    }
}
