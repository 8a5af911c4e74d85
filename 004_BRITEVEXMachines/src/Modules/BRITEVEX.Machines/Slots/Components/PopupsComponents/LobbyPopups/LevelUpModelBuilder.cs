/*
 * Builds the data for the level-up popup from a spin response, and the golden-shield label and
 * multiplier for a level. GetLevelUpInfo decides from dynamic config and a segment feature whether
 * the popup runs in notification mode, shows a loading overlay only in that mode while mega bonus
 * values are fetched, and falls back to the spin response's value when none arrive.
 * GetPromotionData checks the DoubleBoom and LevelBlast promotions and the LevelBoom booster
 * against the level's parity and last digit.
 */
using System;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using DynamicConfig;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Boosters.API.Model.Boosters;
using BRITEVEX.Boosters.API.Service;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.MegaBonus;
using BRITEVEX.LevelUp.API.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Promotions.Contracts;
using BRITEVEX.Promotions.Model;
using SM.Segmentation.API;
using BRITEVEX.TextResources;
using BRITEVEX.Trs.API.Contracts.Service;
using BonusType = BRITEVEX.Bonuses.API.Models.BonusTypeId;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
    public class LevelUpModelBuilder
    {
        private readonly IBoostersService _boostersService;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly ITrsService _trsService;
        private readonly IBonusSettingsApi _bonusSettingsApi;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly IFeatureProvider _featureProvider;
        private readonly IPromotionProvider _promotionProvider;

        public LevelUpModelBuilder(IBoostersService boostersService, 
            IDynamicConfig dynamicConfig, 
            ITrsService trsService,
            IBonusSettingsApi bonusSettingsApi,
            IOverlayFactory loadingOverlayFactory,
            IExecutionStrategies executionStrategies,
            IFeatureProvider featureProvider,
            IPromotionProvider promotionProvider)
        {
            _boostersService = boostersService;
            _dynamicConfig = dynamicConfig;
            _trsService = trsService;
            _bonusSettingsApi = bonusSettingsApi;
            _loadingOverlayFactory = loadingOverlayFactory;
            _executionStrategies = executionStrategies;
            _featureProvider = featureProvider;
            _promotionProvider = promotionProvider;
        }

        public async Task<LevelUpPopupInfo> GetLevelUpInfo(SpinResponseEx spinResponse, IViewContext preloaderViewContext)
        {
            var shouldUpdate = IsLevelUpNotificationEnabled(spinResponse.UserStatus.Level); 
            MegaBonusValuesResponse megaBonusValues;

            // A using over null is allowed and disposes nothing, so the overlay is shown, and then
            // closed by disposal, only in notification mode.
            using (shouldUpdate ? _loadingOverlayFactory.Show(preloaderViewContext) : null)
            {
                megaBonusValues = await GetMegaBonusInfo();
            }

            return new LevelUpPopupInfo
            {
                CoinsGift = spinResponse.LevelUpRewards.Coins,
                Level = spinResponse.UserStatus.Level,
                MaxBet = spinResponse.LevelUpRewards.MaxBet,
                MaxMegaBonus = megaBonusValues == null 
                    ? spinResponse.LevelUpRewards.MaxMegaBonus : megaBonusValues.totalMaxMegaBonusValue,
                SpecialBonus = spinResponse.LevelUpRewards.SpecialBonus,
                TrsPoints = _trsService.Enabled ? spinResponse.LevelUpRewards.TrsPoints : 0,
                IsNotificationMode = shouldUpdate,
                ShareTokens = spinResponse.ShareTokens,
                ClubPoints = spinResponse.LevelUpRewards.ClubPoints
            };
        }

        /// <summary>
        /// Returns true only when the before_level key exists, the segment feature is on, and the
        /// level is above that threshold and matches no listed ending. With before_level 10 and
        /// endings "0" and "5", levels 8, 20 and 25 give false, and level 23 gives true if the
        /// feature is on.
        /// </summary>
        private bool IsLevelUpNotificationEnabled(int currentLevel)
        {
            int notificationLevel;
            if(!_dynamicConfig.TryGet("level_up_as_popup:before_level", out notificationLevel))
            {
                return false;
            }
            var notificationLevelEndings = _dynamicConfig.GetArrayOf<string>("level_up_as_popup:level_endings");
            var isStartGameLevel = currentLevel <= notificationLevel || CheckLevelEnds(currentLevel, notificationLevelEndings);
            var isFeatureEnabled = _featureProvider.IsSegmentIdEnabled(GameFeature.LevelUpAsPopup);
            return isFeatureEnabled && !isStartGameLevel;
        }

        /// <summary>
        /// Ordinal suffix check: LastIndexOf finds the last occurrence, which must sit at the very
        /// end. For level 125 and ending "25", index 1 equals 3 - 2, so it matches; ending "12" is
        /// found at 0, not 1, so it does not.
        /// </summary>
        private bool CheckLevelEnds(int level, string[] levelEndings)
        {
            var levelString = level.ToString();
            foreach (var ending in levelEndings)
            {
                var index = levelString.LastIndexOf(ending, StringComparison.Ordinal);
                var lastIndex = levelString.Length - ending.Length;
                if (index != -1 && index == lastIndex)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs RequestMegaBonus through the IgnoreException strategy for AppException, with null
        /// as its second argument.
        /// </summary>
        private Task<MegaBonusValuesResponse> GetMegaBonusInfo()
        {
            return Exec
                .AsyncBlock(RequestMegaBonus)
                .With(func => _executionStrategies.IgnoreException<AppException, MegaBonusValuesResponse>(func, null))
                .Build();
        }

        private async Task<MegaBonusValuesResponse> RequestMegaBonus()
        {
            var response = await _bonusSettingsApi.GetBonusSettings(BonusType.MegaBonus);
            // Null when the settings hold no MegaBonus entry.
            return response.ContainsKey(BonusType.MegaBonus) ? response[BonusType.MegaBonus] : null;
        }
        
        public LevelUpPromotionData GetPromotionData(int level)
        {
            var result = new LevelUpPromotionData();
              
            // Checks made with the level_up_shield_indicator argument set the golden look and
            // label; later checks overwrite the label, so the LevelBoom booster's label wins when
            // it is active.
            if(_promotionProvider.Promotions.IsEnabled(GamePromotion.DoubleBoom, "level_up_shield_indicator"))
            {
                var doubleBoomData = _promotionProvider.Promotions.Get(GamePromotion.DoubleBoom)
                    .GetData<DoubleBoomData>();
                // isEven picks the matching parity: true matches even levels (level % 2 == 0), and
                // false matches odd ones.
                if(level % 2 == (doubleBoomData.isEven ? 0 : 1))
                {
                    result.IsGolden = true;
                    result.Label = doubleBoomData.label;
                }
            }

            if(_promotionProvider.Promotions.IsEnabled(GamePromotion.LevelBlast, "level_up_shield_indicator"))
            {
                var levelBlastData = _promotionProvider.Promotions.Get(GamePromotion.LevelBlast)
                    .GetData<LevelBlastData>();
                // Compares last digits, so a LevelBlast level of 14 matches levels 4, 24 and 104.
                if(level % 10 == levelBlastData.level % 10)
                {
                    result.IsGolden = true;
                    result.Label = levelBlastData.label;
                }
            }
            
            if (_boostersService.IsLevelBoomActive)
            {
                var booster = _boostersService.Boosters.Get<LevelBoomBooster>();
                result.IsGolden = true;
                result.Label = AppResources.Booster_LevelBoomFullName;
                // The booster replaces any earlier multiplier: Multiplier when the level ends in
                // LastDigit, otherwise SecondMultiplier.
                result.Multiplier = level % 10 == booster.LastDigit ? booster.Multiplier : booster.SecondMultiplier;
            }

            // Promotion multipliers are added on top, whether or not the booster set a value.
            result.Multiplier += GetPromotionsMultiplier(level);

            return result;
        }

        /// <summary>
        /// Sums promotion multipliers using the IsEnabled overload that takes true, which is
        /// separate from the label check above. For level 24, DoubleBoom with isEven and multiplier
        /// 2 plus LevelBlast at level 14 with multiplier 3 gives 5.
        /// </summary>
        private double GetPromotionsMultiplier(int currentLevel)
        {
            var multiplier = 0d;

            if (_promotionProvider.Promotions.IsEnabled(GamePromotion.DoubleBoom, true))
            {
                var doubleBoomData = _promotionProvider.Promotions.Get(GamePromotion.DoubleBoom)
                    .GetData<DoubleBoomData>();
                if (currentLevel % 2 == (doubleBoomData.isEven ? 0 : 1))
                {
                    multiplier += doubleBoomData.multiplier;
                }
            }

            if (_promotionProvider.Promotions.IsEnabled(GamePromotion.LevelBlast, true))
            {
                var levelBlastData = _promotionProvider.Promotions.Get(GamePromotion.LevelBlast)
                    .GetData<LevelBlastData>();
                if (currentLevel % 10 == levelBlastData.level % 10)
                {
                    multiplier += levelBlastData.multiplier;
                }
            }

            return multiplier;
        }
    }
}
