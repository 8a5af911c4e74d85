/*
 * Fills a level-up popup model from several services, and works out the golden-shield label and
 * multiplier for a level. UpdateLevelUpInfo starts the mega bonus, special bonus, TRS points and
 * max bet lookups together and waits for all of them. It then writes their results into the given
 * LevelUpPopupInfo, unless the call was cancelled. The max bet comes from a request and response
 * over the event bus.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using BRITEVEX.Boosters.API.Model.Boosters;
using BRITEVEX.Boosters.API.Service;
using BRITEVEX.Contracts.Client.Payments.Model;
using BRITEVEX.Contracts.Client.Payments.Model.Model.Products;
using DynamicConfig;
using BRITEVEX.LevelUp.API.Model;
using BRITEVEX.MegaBonus.Api.Model;
using BRITEVEX.MegaBonus.Api.Service;
using BRITEVEX.Payments.API.Service;
using BRITEVEX.Promotions.Contracts;
using BRITEVEX.Promotions.Model;
using SM.Segmentation.API;
using BRITEVEX.Shared.TotalRewardsSocial.Communicator;
using BRITEVEX.Shared.UserBonuses.SpecialBonus;
using BRITEVEX.Shared.UserBonuses.SpecialBonus.Model;
using BRITEVEX.TextResources;
using SYDENOR.Common.Utils;
using BRITEVEX.Trs.API.Contracts.Service;

namespace BRITEVEX.Machines
{
    public class LevelUpModelBuilder
    {
        private readonly IEventBusService _eventBusService;
        private readonly IBoostersService _boostersService;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly ITrsService _trsService;
        private readonly IMegaBonusService _megaBonusService;
        private readonly ISpecialBonusService _specialBonusService;
        private readonly IFeatureProvider _featureProvider;
        private readonly IPromotionProvider _promotionProvider;
        private readonly IOneReward _oneReward;

        public LevelUpModelBuilder(IEventBusService eventBusService,
            IBoostersService boostersService,
            IDynamicConfig dynamicConfig,
            ITrsService trsService,
            IMegaBonusService megaBonusService,
            ISpecialBonusService specialBonusService,
            IFeatureProvider featureProvider,
            IPromotionProvider promotionProvider,
            IOneReward oneReward)
        {
            _eventBusService = eventBusService;
            _boostersService = boostersService;
            _dynamicConfig = dynamicConfig;
            _trsService = trsService;
            _megaBonusService = megaBonusService;
            _specialBonusService = specialBonusService;
            _featureProvider = featureProvider;
            _promotionProvider = promotionProvider;
            _oneReward = oneReward;
        }
    
        /// <summary>
        /// The lookups run at the same time. The token is checked only after all of them finish, so
        /// a cancelled call still waits but leaves levelUpInfo unchanged.
        /// </summary>
        public async Task UpdateLevelUpInfo(LevelUpPopupInfo levelUpInfo, CancellationToken token)
        {
            var isNotificationMode = IsLevelUpNotificationEnabled(levelUpInfo.Level);
            var megaBonusSettingsTask = _megaBonusService.GetMegaBonusSettings();
            var specialBonusSettingsTask = _specialBonusService.GetSettings();
            var trsPointsTask = GetTrsPoints();
            var maxBetTask = GetMaxBet();

            await Task.WhenAll(megaBonusSettingsTask, trsPointsTask, specialBonusSettingsTask, maxBetTask);
            if (token.IsCancellationRequested) return;

            levelUpInfo.MaxMegaBonus = megaBonusSettingsTask.Result.MaxMegaBonusValue;
            levelUpInfo.SpecialBonus = specialBonusSettingsTask.Result.SpecialBonusValue;
            levelUpInfo.TrsPoints = trsPointsTask.Result;
            levelUpInfo.IsNotificationMode = isNotificationMode;
            // When IsInsignificant(0.01) judges the fetched max bet negligible, the model keeps
            // its existing MaxBet.
            levelUpInfo.MaxBet = maxBetTask.Result.IsInsignificant(0.01) ? levelUpInfo.MaxBet : maxBetTask.Result;
        }

        /// <summary>
        /// Returns false when before_level is not configured. Otherwise the feature must be on, the
        /// level must be above before_level and no ending may match. With before_level 10 and
        /// endings {"0","5"}, levels 8 and 25 give false, while 23 gives true.
        /// </summary>
        private bool IsLevelUpNotificationEnabled(int currentLevel)
        {
            int beforeLevel;
            if (!_dynamicConfig.TryGet("level_up_as_popup:before_level", out beforeLevel))
                return false;

            var levelEndings = _dynamicConfig.GetArrayOf<string>("level_up_as_popup:level_endings");
            var filter = currentLevel <= beforeLevel || CheckLevelEnds(currentLevel, levelEndings);
            return _featureProvider.IsSegmentIdEnabled(GameFeature.LevelUpAsPopup) && !filter;
        }

        /// <summary>
        /// True when the level's decimal text ends with an ending: its last occurrence must start
        /// where a suffix of that length would. For 150 and "50", index 1 equals 3-2, so true. For
        /// "15", index 0 is not 1. An ending longer than the number never matches.
        /// </summary>
        private bool CheckLevelEnds(int level, string[] levelEndings)
        {
            var strLevel = level.ToString();
            foreach (var levelEnd in levelEndings)
            {
                var index = strLevel.LastIndexOf(levelEnd, StringComparison.Ordinal);
                var lastIndex = strLevel.Length - levelEnd.Length;
                if (index != -1 && index == lastIndex) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns 0 when TRS is disabled. Otherwise LevelUpStatusPoints is read only after
        /// RetrieveOneRewardData completes.
        /// </summary>
        private async Task<double> GetTrsPoints()
        {
            if (!_trsService.Enabled)
                return 0;

            await _trsService.RetrieveOneRewardData();
            return _oneReward.LevelUpStatusPoints;
        }

        /// <summary>
        /// The checks run in a fixed order, so a later match overwrites the Label: LevelBoom beats
        /// LevelBlast, and LevelBlast beats DoubleBoom. The label checks use the
        /// "level_up_shield_indicator" form of IsEnabled. The multiplier sum uses the other
        /// overload.
        /// </summary>
        public LevelUpPromotionData GetPromotionData(int level)
        {
            var promotionData = new LevelUpPromotionData();

            // double booster
            if (_promotionProvider.Promotions.IsEnabled(GamePromotion.DoubleBoom, "level_up_shield_indicator"))
            {
                var doubleBoom =
                    _promotionProvider.Promotions.Get(GamePromotion.DoubleBoom).GetData<DoubleBoomData>();
                // With isEven true this matches even levels such as 20. With isEven false it
                // matches odd levels such as 21.
                var isEvenNumber = level%2 == (doubleBoom.isEven ? 0 : 1);
                if (isEvenNumber)
                {
                    promotionData.IsGolden = true;
                    promotionData.Label = doubleBoom.label;
                }
            }

            // level blast booster
            if (_promotionProvider.Promotions.IsEnabled(GamePromotion.LevelBlast, "level_up_shield_indicator"))
            {
                var levelBlast =
                    _promotionProvider.Promotions.Get(GamePromotion.LevelBlast).GetData<LevelBlastData>();
                // Only last digits are compared, so a configured level 7 also matches 17, 27 and
                // so on.
                if (level%10 == levelBlast.level%10)
                {
                    promotionData.IsGolden = true;
                    promotionData.Label = levelBlast.label;
                }
            }

            // level boom booster
            if (_boostersService.IsLevelBoomActive)
            {
                var levelBoomBooster = _boostersService.Boosters.Get<LevelBoomBooster>();
                promotionData.IsGolden = true;
                promotionData.Label = AppResources.Booster_LevelBoomFullName;
                // With LastDigit 0, Multiplier 3 and SecondMultiplier 2, level 30 gets 3 and level
                // 31 gets 2.
                promotionData.Multiplier = level%10 == levelBoomBooster.LastDigit
                    ? levelBoomBooster.Multiplier
                    : levelBoomBooster.SecondMultiplier;
            }

            promotionData.Multiplier += GetPromotionsMultiplier(level);

            return promotionData;
        }

        /// <summary>
        /// Sums the multipliers of the enabled, matching promotions, starting from 0. With
        /// DoubleBoom on even levels at 1 and LevelBlast at level 4 with 2, level 14 gets 3 and
        /// level 12 gets 1.
        /// </summary>
        private double GetPromotionsMultiplier(int currentLevel)
        {
            double multiplier = 0;
            // double booster
            if (_promotionProvider.Promotions.IsEnabled(GamePromotion.DoubleBoom, true))
            {
                var doubleBoom = _promotionProvider.Promotions.Get(GamePromotion.DoubleBoom).GetData<DoubleBoomData>();
                // if bonus even level add bonus
                var isEvenNumber = currentLevel%2 == (doubleBoom.isEven ? 0 : 1);
                if (isEvenNumber) multiplier += doubleBoom.multiplier;
            }

            // level blast booster
            if (_promotionProvider.Promotions.IsEnabled(GamePromotion.LevelBlast, true))
            {
                var levelBlast = _promotionProvider.Promotions.Get(GamePromotion.LevelBlast).GetData<LevelBlastData>();
                if (currentLevel%10 == levelBlast.level%10) multiplier += levelBlast.multiplier;
            }

            return multiplier;
        }

        /// <summary>
        /// The subscription is made before the reload request is published, so the reply cannot
        /// arrive before anyone listens. TrySetResult keeps only the first reply, and the using
        /// block drops the subscription after it.
        /// </summary>
        private async Task<double> GetMaxBet()
        {
            var getMaxBetTcs = new TaskCompletionSource<double>();

            using (_eventBusService.Subscribe<double>("BRITEVEX.Machines:MachinesActivity", "AvailableMaxTotalBetChanged", bet => { getMaxBetTcs.TrySetResult(bet); }))
            {
                _eventBusService.PublishSimple("BRITEVEX.Machines:ResponseTracker", "ReloadBetsRequest");
                return await getMaxBetTcs.Task;
            }
        }
    }
}
