/*
 * Holds settings read from dynamic configuration and decides which bonus types the client accepts.
 * The two integer settings are read once in the constructor and stay fixed for the object's life.
 * SupportedBonusTypes is rebuilt on every read, so its one optional entry follows the feature
 * provider's answer at the moment of access.
 */
using System.Collections.Generic;
using System.Linq;
using DynamicConfig;
using BRITEVEX.Bonuses.API.Models;
using SM.Segmentation.API;
using static SM.Segmentation.API.GameFeature;

namespace BRITEVEX.Shared.Settings
{
    public class GcpSettings
    {
        /// <summary>
        /// Read from its section:key path when the object is built; the field is readonly, so a new
        /// instance is needed to see a changed config value.
        /// </summary>
        public readonly int MaxFriendsInvite;
        public readonly int ShowTooltipOnSession;
        private readonly IFeatureProvider _featureProvider;
        public GcpSettings(IDynamicConfig dynamicConfig, IFeatureProvider featureProvider)
        {
            _featureProvider = featureProvider;
            MaxFriendsInvite = dynamicConfig.Get<int>("invite_friends_in_gcp:max_friends_invite");
            ShowTooltipOnSession = dynamicConfig.Get<int>("collect_all:show_tooltip_on_session");
        }
        /// <summary>
        /// Each access allocates a new set and a new array, so a caller may change the returned
        /// array without affecting later reads, but frequent reads repeat the whole build.
        /// </summary>
        public BonusTypeId[] SupportedBonusTypes
        {
            get
            {
                // A set is used so the feature-gated add below cannot create a duplicate; the
                // order of a HashSet is not guaranteed, so callers should not rely on the array's
                // order.
                var set = new HashSet<BonusTypeId>
                {
                    BonusTypeId.LucyBonus,
                    BonusTypeId.Promotional,
                    BonusTypeId.Compensational,
                    BonusTypeId.MysteryGift,
                    BonusTypeId.Cashback,
                    BonusTypeId.CashbackInitial,
                    BonusTypeId.StampCards,
                    BonusTypeId.RegularDash,
                    BonusTypeId.BlastGameSmall,
                    BonusTypeId.BlastGameGrand,
                    BonusTypeId.DashBar,
                    BonusTypeId.SuperDash,
                    BonusTypeId.GoldenBonus,
                    BonusTypeId.GeneralGift,
                    BonusTypeId.ContestPrize,
                    BonusTypeId.SlotoCardsBingo,
                    BonusTypeId.RewardedVideosBonus,
                    BonusTypeId.PachinkoWin,
                    BonusTypeId.PachinkoDeluxeWin,
                    BonusTypeId.LevelRush,
                    BonusTypeId.Leprechaun,
                    BonusTypeId.ClanBonus,
                    BonusTypeId.ClanTrade,
                    BonusTypeId.PromotionJourneyBonus,
                    BonusTypeId.Go4It,
                    BonusTypeId.PachinkoHeatWin,
                    BonusTypeId.PachinkoHeatDeluxeWin,
                    BonusTypeId.SocialLiftBonusReward,
                    BonusTypeId.MolezillaGameBonusReward,
                    BonusTypeId.SlotoBossGameBonusReward,
                    BonusTypeId.SlotoBossSagaBonusReward,
                    BonusTypeId.BlastGameProgressiveJackpot,
                    BonusTypeId.ClanChallengesMidReward,
                    BonusTypeId.ClanChallengesFinalReward,
                    BonusTypeId.Auctions,
                    BonusTypeId.StarDice,
                    BonusTypeId.GoldenSpin,
                    BonusTypeId.LottoBonusPremium,
                    BonusTypeId.SlotoBucksReward,
                    BonusTypeId.CasinoGuardReward,
                    BonusTypeId.Migration,
                };

                // GenericRecovery here is the GameFeature value brought in by the static using;
                // when that segment is enabled, the bonus type of the same name joins the result,
                // otherwise it is left out.
                if (_featureProvider.IsSegmentIdEnabled(GenericRecovery))
                {
                    set.Add(BonusTypeId.GenericRecovery);
                }

                return set.ToArray();
            }
        }
    }
}
