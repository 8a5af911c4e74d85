/*
 * Wire shape of the time bonuses info response: the current bonus, plus special bonus info and
 * lotto bonus info as nested objects.
 */
using BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Info;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Info;

namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo
{
    public class TimeBonusesInfoResponseDto
    {
        public CurrentBonusInfoDto currentBonus;
        public SpecialBonusInfoDto specialBonusInfo;
        public LottoBonusInfoDto lottoBonusInfo;
    }
}
