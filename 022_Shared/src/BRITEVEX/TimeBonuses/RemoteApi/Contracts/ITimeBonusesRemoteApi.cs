/*
 * Declares the remote calls behind time bonuses, each returning a transfer object: general info,
 * dice info, settings, and one action per bonus kind (claiming a special bonus, spinning a mega
 * bonus, shuffling a lotto bonus, rolling star dice), each keyed by BonusTypeId.
 */
using System.Threading.Tasks;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.GetInfo;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.LottoBonus.Shuffle;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.MegaBonus.Spin;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.SpecialBonus.Claim;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Info;
using BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Roll;

namespace BRITEVEX.TimeBonuses.RemoteApi.Contracts
{
    public interface ITimeBonusesRemoteApi
    {
        Task<TimeBonusesInfoResponseDto> GetInfo();

        Task<StarDiceBonusInfoDto> GetDiceInfo();

        /// <summary>
        /// T is limited to reference types, and the caller chooses which settings DTO the response
        /// is read as; -1 is sent when no configuration id is given.
        /// </summary>
        Task<T> GetSettings<T>(BonusTypeId bonusTypeId, int configurationId = -1) where T : class;

        Task<ClaimSpecialBonusDto> ClaimSpecialBonus(BonusTypeId bonusTypeId);

        Task<MegaBonusSpinDto> SpinMegaBonus(BonusTypeId bonusTypeId);

        Task<LottoBonusShuffleDto> ShuffleLottoBonus(BonusTypeId bonusTypeId);

        Task<StarDiceBonusRollDto> RollStarDiceBonus(BonusTypeId bonusTypeId);
    }
}
