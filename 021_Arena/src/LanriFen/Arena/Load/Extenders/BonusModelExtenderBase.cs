/*
 * Builds the shared BonusModel used by the bonus load steps, from one of two backends picked by
 * the time-bonuses migration feature flag. Each path starts its remote requests together, waits
 * for all of them, and returns BonusModel.Empty when a response is the Empty value or has a bad
 * status. The time-bonuses path can also replace the current bonus type with a restore bonus the
 * user holds. In that path the star-dice expiry is fetched only when StarDice is the final bonus
 * type.
 */
using System.Linq;
using System.Threading.Tasks;
using Core.Logs;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Boosters.API.Service;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.UserBonuses;
using BRITEVEX.Shared.UserBonuses.SpecialBonus;
using BRITEVEX.TimeBonuses.API.Model.GetInfo;
using BRITEVEX.TimeBonuses.API.Model.SpecialBonus.Settings;
using BRITEVEX.TimeBonuses.API.Model.StarDiceBonus.Info;
using BRITEVEX.TimeBonuses.API.Service;
using BRITEVEX.UserBonuses.API;
using XLog;
using static SYDENOR.Common.Utils.TaskResultNode.TaskNodeResultKeyNames;
using static BRITEVEX.Bonuses.API.Models.BonusTypeId;
using static BRITEVEX.Shared.Common.Model.BonusModel;
using ILoggerFactory = BRITEVEX.Shared.Common.Logging.ILoggerFactory;

namespace BRITEVEX.Arena.Load.Extenders
{
    public abstract class BonusModelExtenderBase : TaskResultNodeBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger<BonusModelExtenderBase>();
        private readonly ISpecialBonusService _specialBonusService;
        private readonly ITimeBonusesService _timeBonusesService;
        private readonly ILottoBonusModelBuilder _lottoBonusModelBuilder;
        private readonly IFeatureProvider _featureProvider;
        private readonly IUserBonusService _userBonusService;

        protected BonusModelExtenderBase(ISpecialBonusService specialBonusService,
            ITimeBonusesService timeBonusesService,
            ILottoBonusModelBuilder lottoBonusModelBuilder,
            IFeatureProvider featureProvider,
            IUserBonusService userBonusService)
        {
            _specialBonusService = specialBonusService;
            _timeBonusesService = timeBonusesService;
            _lottoBonusModelBuilder = lottoBonusModelBuilder;
            _featureProvider = featureProvider;
            _userBonusService = userBonusService;
        }

        /// <summary>
        /// Callers get a model from exactly one path. features and boostersService are used only
        /// when the migration flag is off.
        /// </summary>
        protected async Task<BonusModel> GetBonusModel(SegmentationProfile features, IBoostersService boostersService)
        {
            if (_featureProvider.IsFeatureIdEnabled(GameFeatureString.TimeBonusesApiMigration))
            {
                return await GetViaTimeBonusesService();
            }

            return await GetViaSpecialBonusService(features, boostersService);
        }

        private async Task<BonusModel> GetViaSpecialBonusService(SegmentationProfile features,
            IBoostersService boostersService)
        {
            // Both requests are started before either is awaited, so they run at the same time.
            var getSpecialBonusTask = _specialBonusService.GetSpecialBonus();
            var getTimeBonusesTask = _timeBonusesService.GetInfo();
            var gettingTasks = Task.WhenAll(getSpecialBonusTask, getTimeBonusesTask);
            await gettingTasks;

            // Any one of these checks returns Empty, so a non-Ok special-bonus status or an empty
            // time-bonuses info gives no partial model.
            if (gettingTasks.Status != TaskStatus.RanToCompletion
                || getSpecialBonusTask.Result.Status != BonusResponseStatus.Ok
                || getTimeBonusesTask.Result == TimeBonusesInfoModel.Empty)
            {
                Log.Error("BonusModelExtenderBase: BonusModel.Empty has been returned!");
                return Empty;
            }

            // The lucky-badge flag is read from the passed segmentation profile here, but from the
            // feature provider on the time-bonuses path.
            var lbModel = _lottoBonusModelBuilder.Build(
                features.Contains(GameFeature.LuckyBonusBadges),
                getSpecialBonusTask.Result.Response,
                getTimeBonusesTask.Result.LottoBonus);

            // The star-dice expiry is taken from the boosters service, so boostersService must be
            // non-null on this path.
            return new BonusModel(getSpecialBonusTask.Result.Response,
                lbModel,
                boostersService.StarDiceExpireTime);
        }

        private async Task<BonusModel> GetViaTimeBonusesService()
        {
            // Info and the SpecialBonus settings both come from the time-bonuses service and are
            // fetched at the same time.
            var timeBonusTask = _timeBonusesService.GetInfo();
            var specialBonusSettingsTask = _timeBonusesService.GetSettings(SpecialBonus);

            await Task.WhenAll(timeBonusTask, specialBonusSettingsTask);

            var timeBonusesInfoModel = timeBonusTask.Result;
            var specialBonusSettingsModel = specialBonusSettingsTask.Result;

            // If either response equals its Empty value, the whole model is Empty.
            if (specialBonusSettingsModel == SpecialBonusSettingsModel.Empty
                || timeBonusesInfoModel == TimeBonusesInfoModel.Empty)
            {
                Log.Error("time bonuses service returned bad data");
                return Empty;
            }

            var lbModel = _lottoBonusModelBuilder.BuildWithTimeBonusesData(
                _featureProvider.IsSegmentIdEnabled(GameFeature.LuckyBonusBadges),
                timeBonusesInfoModel);

            // The current bonus type is the default and may be replaced just below.
            var bonusTypeId = timeBonusesInfoModel.CurrentBonus.BonusTypeId;
            var isRestoreBonus = false;

            // Refresh is awaited first so the restore-bonus checks read current user bonuses.
            await _userBonusService.Refresh();
            // NotNowRestoreBonus wins over RestoreBonus when both exist, and either one marks the
            // model as a restore bonus.
            if (_userBonusService.GetBonusesInfo(NotNowRestoreBonus).Any())
            {
                bonusTypeId = NotNowRestoreBonus;
                isRestoreBonus = true;
            }
            else if (_userBonusService.GetBonusesInfo(RestoreBonus).Any())
            {
                bonusTypeId = RestoreBonus;
                isRestoreBonus = true;
            }

            // Only a final type of StarDice triggers the extra request. For example, if the
            // current bonus is StarDice but a RestoreBonus exists, the type becomes RestoreBonus
            // and the expiry stays 0.0.
            var starDiceExpirationTime = bonusTypeId == StarDice
                ? await GetStarDiceExpirationTime()
                : 0.0;

            return new BonusModel(timeBonusesInfoModel,
                specialBonusSettingsModel,
                lbModel,
                starDiceExpirationTime,
                bonusTypeId,
                isRestoreBonus);
        }

        /// <summary>
        /// Returns 0.0 when the star-dice info equals its Empty value, and the info's
        /// seconds-to-expiration otherwise.
        /// </summary>
        private async Task<double> GetStarDiceExpirationTime()
        {
            var info = await _timeBonusesService.GetStarDiceInfo();
            return info == StarDiceInfoModel.Empty
                ? 0.0
                : info.TimeToExpirationInSec;
        }
    }
}
