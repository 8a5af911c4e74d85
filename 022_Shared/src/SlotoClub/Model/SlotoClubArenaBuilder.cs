/*
 * Turns the arena section of the club DTO into an array of arena rules, ordered as
 * SlotoClubSettings.ClubArenaRules lists the rule types. With no arenaInfo the result is empty.
 * Otherwise every null sub-section is first replaced with an empty object, so later field reads
 * cannot hit null. Most rule types become at most one rule, kept only when their reward exceeds
 * double.Epsilon. LevelUp expands into one rule per positive regular reward, and RaffleLevelUp is
 * added even when its reward is zero. _arenaInfo holds the section being built, so the private
 * helpers are only meaningful during BuildModelData.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.SlotoClub.Model.Dto;

namespace BRITEVEX.Shared.SlotoClub.Model
{
    public class SlotoClubArenaBuilder
    {
        private ArenaInfo _arenaInfo;

        public SlotoClubArenaRule[] BuildModelData(SlotoClubDataDto slotoClubDto)
        {
            // slotoClubDto and its commonConfigs are dereferenced without a check, so both must be
            // non-null. Only arenaInfo itself may be missing.
            _arenaInfo = slotoClubDto.commonConfigs.arenaInfo;

            var arenaRules = new List<SlotoClubArenaRule>();
            if (_arenaInfo == null)
            {
                return arenaRules.ToArray();
            }

            // This fills in the DTO's own arena object in place, so the caller's DTO is changed
            // too.
            ValidClubArenaData();
            
            var minEligibleBet = slotoClubDto.commonConfigs.minEligibleBet;
            // Output order follows this settings list, and a type listed twice would produce its
            // rules twice.
            foreach (var ruleType in SlotoClubSettings.ClubArenaRules)
            {
                switch (ruleType)
                {
                    case SlotoClubArenaRulesType.Spin:
                        var rewardSpin = GetRewardByRuleType(ruleType);
                        // Zero or tiny rewards drop the rule. A reward of 5 adds a Spin rule that
                        // also carries the spin counters and the minimum eligible bet.
                        if (rewardSpin > double.Epsilon)
                        {
                            arenaRules.Add(new SlotoClubArenaRule(ruleType, rewardSpin,
                                _arenaInfo.spinBetsAccumulationClubPointsInfo.spinsCountDone,
                                _arenaInfo.spinBetsAccumulationClubPointsInfo.spinsCountConfig,
                                minEligibleBet));
                        }

                        break;
                    case SlotoClubArenaRulesType.LevelUp:
                        // Each positive reward gives its own rule, tagged with its
                        // rewardableLevelEnding. An empty list, including the one
                        // ValidClubArenaData defaults to, gives no LevelUp rules.
                        foreach (var regularLevelUpReward in _arenaInfo.levelUpClubPointsInfo.regularLevelUpRewards)
                        {
                            if (regularLevelUpReward.reward > double.Epsilon)
                            {
                                arenaRules.Add(new SlotoClubArenaRule(ruleType, regularLevelUpReward.reward,
                                    new SlotoClubRuleAdditionalData(regularLevelUpReward.rewardableLevelEnding)));
                            }
                        }
                        break;
                    case SlotoClubArenaRulesType.RaffleLevelUp:
                        // No reward threshold applies here, and the reward is also cast to int as
                        // the additional data, so 12.7 becomes 12.
                        arenaRules.Add(new SlotoClubArenaRule(ruleType, _arenaInfo.levelUpClubPointsInfo.raffleLevelUpReward,
                            new SlotoClubRuleAdditionalData((int) _arenaInfo.levelUpClubPointsInfo.raffleLevelUpReward)));
                        break;
                    default:
                        // Types with no mapping in GetRewardByRuleType get 0 and so never appear
                        // in the output.
                        var rewardDefault = GetRewardByRuleType(ruleType);
                        if (rewardDefault > double.Epsilon)
                        {
                            arenaRules.Add(new SlotoClubArenaRule(ruleType, rewardDefault));
                        }
                        break;
                }
            }
            return arenaRules.ToArray();
        }

        /// <summary>
        /// After this runs, every sub-section and the regular level-up list are non-null, so the
        /// reward lookups can read fields directly.
        /// </summary>
        private void ValidClubArenaData()
        {
            _arenaInfo.bonusesClubPointsInfo = _arenaInfo.bonusesClubPointsInfo ?? new BonusesClubPointsInfo();
            _arenaInfo.internalPurchasesClubPointsInfo = _arenaInfo.internalPurchasesClubPointsInfo ?? new PurchasesClubPointsInfo();
            _arenaInfo.spinBetsAccumulationClubPointsInfo = _arenaInfo.spinBetsAccumulationClubPointsInfo ?? new SpinBetsAccumulationClubPointsInfo();
            _arenaInfo.userWinsClubPointsInfo = _arenaInfo.userWinsClubPointsInfo ?? new UserWinsClubPointsInfo();
            if (_arenaInfo.levelUpClubPointsInfo == null)
            {
                _arenaInfo.levelUpClubPointsInfo = new LevelUpClubPointsInfo();
                _arenaInfo.levelUpClubPointsInfo.regularLevelUpRewards = new List<RegularLevelUpReward>();
            }
            else
            {
                _arenaInfo.levelUpClubPointsInfo.regularLevelUpRewards = _arenaInfo.levelUpClubPointsInfo.regularLevelUpRewards ?? new List<RegularLevelUpReward>();
            }
        }

        /// <summary>
        /// Each type maps to one reward field. LevelUp has no entry and falls to 0, because
        /// BuildModelData reads its rewards from the list instead.
        /// </summary>
        private double GetRewardByRuleType(SlotoClubArenaRulesType ruleType)
        {
            switch (ruleType)
            {
                case SlotoClubArenaRulesType.JackpotStage:
                    return _arenaInfo.bonusesClubPointsInfo.jackpotStageReward;
                case SlotoClubArenaRulesType.LottoBonus:
                    return _arenaInfo.bonusesClubPointsInfo.lottoBonusReward;
                case SlotoClubArenaRulesType.LottoBonusPremium:
                    return _arenaInfo.bonusesClubPointsInfo.lottoBonusPremiumReward;
                case SlotoClubArenaRulesType.MegaBonus:
                    return _arenaInfo.bonusesClubPointsInfo.megaBonusReward;
                case SlotoClubArenaRulesType.GoldenSpin:
                    return _arenaInfo.bonusesClubPointsInfo.goldenSpinReward;
                case SlotoClubArenaRulesType.PurchasePiggyBank:
                    return _arenaInfo.internalPurchasesClubPointsInfo.piggyBankReward;
                case SlotoClubArenaRulesType.PurchaseWedgeBonanza:
                    return _arenaInfo.internalPurchasesClubPointsInfo.whiteWedgeBonanzaReward;
                case SlotoClubArenaRulesType.Spin:
                    return _arenaInfo.spinBetsAccumulationClubPointsInfo.reward;
                case SlotoClubArenaRulesType.RaffleLevelUp:
                    return _arenaInfo.levelUpClubPointsInfo.raffleLevelUpReward;
                case SlotoClubArenaRulesType.StoreBonus:
                    return _arenaInfo.bonusesClubPointsInfo.dailyStoreBonusReward;
                case SlotoClubArenaRulesType.SpecialBonus:
                    return _arenaInfo.bonusesClubPointsInfo.specialBonusReward;
                case SlotoClubArenaRulesType.PurchaseLevelBlast:
                    return _arenaInfo.internalPurchasesClubPointsInfo.levelBlastReward;
                case SlotoClubArenaRulesType.PurchaseDice:
                    return _arenaInfo.internalPurchasesClubPointsInfo.diceReward;
                case SlotoClubArenaRulesType.TopWin:
                    return _arenaInfo.userWinsClubPointsInfo.topWinReward;
                case SlotoClubArenaRulesType.JackpotWin:
                    return _arenaInfo.userWinsClubPointsInfo.jackpotWinReward;
                default:
                    return 0d;
            }
        }
    }
}
