/*
 * Turns time-bonus service data into lotto bonus responses. Spin and restore read the lotto ball
 * settings, map the winning ball ids to positions in the settings' ball list, and compute the
 * plain and multiplied bonus values. Both store the bonus id in _bonusId. CollectLottoHourlyBonus
 * sends that stored id to the user-bonus service, so a spin or restore is expected to run before
 * it; until one succeeds the id is null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Linq.Extras;
using BRITEVEX.Bonuses.API;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.LottoBonus;
using BRITEVEX.Bonuses.API.Models.MegaBonus;
using BRITEVEX.Bonuses.API.Models.Settings;
using BRITEVEX.Contracts.Balance;
using SM.LottoBonus.Model;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Settings;
using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Shuffle;
using BRITEVEX.TimeBonuses.API.Model.SpecialBonus.Settings;
using BRITEVEX.TimeBonuses.API.Service;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Extension;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;

namespace BRITEVEX.Arena.Arena.LottoBonus
{
    /// <summary>
    /// Адаптер для нового типа конфига времени бонусов
    /// </summary>
    public class LottoBonusTimeBonusesApiAdapter : ILottoBonusApi
    {
        /// <summary>
        /// Win ball ids equal to this value are not looked up among the ball models; they are
        /// mapped straight to the last slot of BallModels, the super ball position.
        /// </summary>
        private const int TimeBonusesSuperBallIndex = 111;
        public BonusesServiceType ServiceType => BonusesServiceType.TimeBonuses;

        private readonly ITimeBonusesService _timeBonusesService;
        private readonly IUserBonusService _bonusService;
        private readonly IBalanceProvider _balanceProvider;
        /// <summary>
        /// Written by SpinLottoBonus and RestoreSpinLottoBonus, read by CollectLottoHourlyBonus,
        /// and never cleared after a collect.
        /// </summary>
        private string _bonusId;

        public LottoBonusTimeBonusesApiAdapter(ITimeBonusesService timeBonusesService, IUserBonusService bonusService,
            IBalanceProvider balanceProvider)
        {
            _timeBonusesService = timeBonusesService;
            _bonusService = bonusService;
            _balanceProvider = balanceProvider;
        }

        public async Task<CollectLottoBonusResponse> CollectLottoHourlyBonus(BonusTypeId bonusType)
        {
            var response = new CollectLottoBonusResponse();
            var userBonus = await _bonusService.Collect(_bonusId, bonusType);

            if (userBonus == null)
            {
                return null;
            }

            // The returned balance is the provider's current real balance plus this reward,
            // computed here rather than re-read, e.g. 1000 + 50 gives 1050.
            response.balance = _balanceProvider.Balance.RealBalance + userBonus.GetCoinRewardAmount();
            // long.Parse throws if the user bonus id is not a plain integer string.
            response.bonusId = long.Parse(userBonus.BonusId);
            response.bonusType = userBonus.BonusType.ToString();
            response.bonusValue = userBonus.GetCoinRewardAmount();
            response.evidenceToken = userBonus.GetBonusInfo<CollectLottoBonusInfo>().EvidenceToken;

            return response;
        }

        public async Task<SpinLottoBonusResponse> SpinLottoBonus(BonusTypeId bonusType)
        {
            // Both calls run before any check, and the explicit casts throw if the service returns
            // another settings or shuffle type.
            LottoBonusSettingsModel lbSettings = (LottoBonusSettingsModel) (await _timeBonusesService.GetSettings(bonusType));
            var lbSpin = (LottoBonusShuffleModel) (await _timeBonusesService.ProcessBonus(bonusType));

            // If either result is Empty, null is returned and the stored bonus id keeps its
            // previous value.
            if (lbSettings == LottoBonusSettingsModel.Empty || lbSpin == LottoBonusShuffleModel.Empty)
            {
                return null;
            }

            _bonusId = lbSpin.BonusId;
            var response = new SpinLottoBonusResponse();
            // Sums the multipliers of every ball model whose id is among the win ids, e.g. wins on
            // balls with multipliers 2 and 5 give 7, so a SpecialBonusValue of 100 becomes 700. A
            // win id repeated in WinBallIds still counts its ball only once here.
            var multiplier = lbSettings.BallModels
                .Where(x => lbSpin.WinBallIds.Contains(x.BallId))
                .Sum(c => c.Multiplier);

            response.bonusValue = lbSpin.SpecialBonusValue;
            response.multipliedBonusValue = lbSpin.SpecialBonusValue * multiplier;
            response.trsBonusValue = lbSpin.TrsBonusValue;
            // Last position of BallModels; an empty ball array would give -1.
            response.superBallIndex = lbSettings.BallModels.Length - 1;

            var selectedIndexes = new List<int>();

            foreach (var ballId in lbSpin.WinBallIds)
            {
                // идентификатор суперприза во времени бонусов == 111
                if (ballId == TimeBonusesSuperBallIndex)
                {
                    selectedIndexes.Add(lbSettings.BallModels.Length - 1);
                }
                else
                {
                    // The position in settings order, so that each entry indexes into the
                    // multipliers list built below.
                    selectedIndexes.Add(lbSettings.BallModels.IndexOf(x => x.BallId == ballId));
                }
            }

            response.multipliersBonusInfo = new SpinLottoBonusResponse.MultipliersBonusInfo()
                {selectedIndexes = selectedIndexes, multipliers = lbSettings.BallModels.Select(x => x.Multiplier).ToList()};

            return response;
        }

        public async Task<SpinLottoBonusResponse> RestoreSpinLottoBonus(BonusTypeId bonusType)
        {
            var lbSettings = (LottoBonusSettingsModel) (await _timeBonusesService.GetSettings(bonusType));
            // Restore rebuilds values from settings rather than from a shuffle, so the special
            // bonus win value is fetched as the base amount.
            var sbSettings = (SpecialBonusSettingsModel) (await _timeBonusesService.GetSettings(BonusTypeId.SpecialBonus));

            if (lbSettings == LottoBonusSettingsModel.Empty || sbSettings == SpecialBonusSettingsModel.Empty)
            {
                return null;
            }

            var response = new SpinLottoBonusResponse();
            // If no lotto user bonus exists, a response with default field values is returned, not
            // null, and _bonusId is left unchanged.
            var userBonus = _bonusService.GetBonusesInfo(BonusTypeId.LottoBonus).FirstOrDefault();

            if (userBonus != null)
            {
                _bonusId = userBonus.BonusId;

                var additionInfo = userBonus.GetBonusInfo<LottoBonusAdditionalInfo>();
                // Unlike a spin, only the first win id sets the multiplier; if no ball matches it,
                // the first ball's multiplier is used, which throws on an empty ball array.
                var winId = additionInfo.winIds.FirstOrDefault();
                var multiplier = lbSettings.BallModels.FirstOrDefault(ball =>
                                     ball.BallId == winId)?.Multiplier
                                 ?? lbSettings.BallModels[0].Multiplier;

                response.bonusValue = sbSettings.BonusWinValue;
                response.multipliedBonusValue = multiplier * sbSettings.BonusWinValue;
                // For example, a TrsMultiplier of 2, a BonusWinValue of 100 and a multiplier of 3
                // give 600.
                response.trsBonusValue = lbSettings.TrsMultiplier * sbSettings.BonusWinValue * multiplier;
                response.superBallIndex = lbSettings.BallModels.Length - 1;

                var selectedIndexes = new List<int>();

                foreach (var ballId in additionInfo.winIds)
                {
                    // идентификатор суперприза во времени бонусов == 111
                    if (ballId == TimeBonusesSuperBallIndex)
                    {
                        selectedIndexes.Add(lbSettings.BallModels.Length - 1);
                    }
                    else
                    {
                        selectedIndexes.Add(lbSettings.BallModels.IndexOf(x => x.BallId == ballId));
                    }
                }

                response.multipliersBonusInfo = new SpinLottoBonusResponse.MultipliersBonusInfo() {selectedIndexes = selectedIndexes, multipliers = lbSettings.BallModels.Select(x => x.Multiplier).ToList()};
            }

            return response;
        }

        public async Task<GetBonusSettingsResponse> GetBonusSettings(params BonusTypeId[] bonusTypes)
        {
            var response = new GetBonusSettingsResponse();
            // Only the first requested bonus type is read, and First throws if none is passed; any
            // further types are ignored.
            var lbSettings =
                await _timeBonusesService.GetSettings(bonusTypes.First()) as LottoBonusSettingsModel;
            var lottoBonusValuesResponse = new MegaBonusValuesResponse();

            if (lbSettings == LottoBonusSettingsModel.Empty)
            {
                return null;
            }

            lottoBonusValuesResponse.multipliers = lbSettings.BallModels
                .Select(x => x.Multiplier)
                .ToList();
            lottoBonusValuesResponse.superBallIndex = lbSettings.BallModels.Length - 1;
            
            // The result holds a single entry, keyed by that first bonus type.
            response.Add(bonusTypes.First(), lottoBonusValuesResponse);

            return response;
        }
    }
}
