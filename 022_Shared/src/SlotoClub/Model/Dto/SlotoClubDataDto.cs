/*
 * Data shapes for the full SlotoClub state: the shared club data plus common configs. The configs
 * hold club duration, minimum eligible bet, points threshold, maximum pass count and the benefit
 * set. They also hold arena info, which lists the club points awarded for spins, level-ups,
 * bonuses, purchases and wins.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public class SlotoClubDataDto : SlotoClubDataBase
    {
        /// <summary>
        /// Starts as an empty config object, so it is non-null unless something assigns null to it.
        /// </summary>
        public SlotoClubCommonConfigs commonConfigs = new SlotoClubCommonConfigs();
    }

    public class SlotoClubCommonConfigs
    {
        public double secondsInClub;
        public double minEligibleBet;
        public double threshold;
        public SlotoClubBenefits benefits;
        public int maxPasses;
        public ArenaInfo arenaInfo;
    }

    public class SlotoClubBenefits
    {
        /// <summary>
        /// These benefits are typed object, so only their presence can be tested without a cast;
        /// the array benefits below carry typed entries.
        /// </summary>
        public object doubleXp;
        public object megaBonus;
        public object goldenSpin;
        public object lottoBonus;
        public object lottoBonusPremium;
        public object cashback;
        public PaymentPageBenefit[] paymentPage;
        public MachineBenefit[] machine;
        public SlotoClubSpecialBonus[] specialBonus;
        public SlotoClubSlotoCardsBenefit[] slotoCards;
    }

    public class SlotoClubSpecialBonus
    {
        /// <summary>
        /// The multiplier is kept as text, not as a number.
        /// </summary>
        public string multiplier;
    }

    public class SlotoClubSlotoCardsBenefit
    {
        public int cardsCount;
    }

    public class MachineBenefit
    {
        public int machineId;
        public int positionId;
    }

    public class PaymentPageBenefit
    {
        public double discount;
    }

    public class ArenaInfo
    {
        public SpinBetsAccumulationClubPointsInfo spinBetsAccumulationClubPointsInfo;
        public LevelUpClubPointsInfo levelUpClubPointsInfo;
        public BonusesClubPointsInfo bonusesClubPointsInfo;
        /// <summary>
        /// The field name differs from its type: purchase rewards live under
        /// internalPurchasesClubPointsInfo.
        /// </summary>
        public PurchasesClubPointsInfo internalPurchasesClubPointsInfo;
        public UserWinsClubPointsInfo userWinsClubPointsInfo;
    }

    public class SpinBetsAccumulationClubPointsInfo
    {
        /// <summary>
        /// Holds the configured spin count and the spins already done, alongside a reward value.
        /// </summary>
        public int spinsCountConfig;
        public int spinsCountDone;
        public double reward;
    }

    public class LevelUpClubPointsInfo
    {
        public long raffleLevelUpReward;
        /// <summary>
        /// Has no initializer, so the list is null unless it is set.
        /// </summary>
        public List<RegularLevelUpReward> regularLevelUpRewards;
    }

    public class RegularLevelUpReward
    {
        public int rewardableLevelEnding;
        public double reward;
    }

    public class BonusesClubPointsInfo
    {
        public double dailyStoreBonusReward;
        public double specialBonusReward;
        public double megaBonusReward;
        public double lottoBonusReward;
        public double lottoBonusPremiumReward;
        public double goldenSpinReward;
        public double jackpotStageReward;
    }

    public class PurchasesClubPointsInfo
    {
        public double piggyBankReward;
        public double whiteWedgeBonanzaReward;
        public double levelBlastReward;
        public double diceReward;
    }

    public class UserWinsClubPointsInfo
    {
        public double topWinReward;
        public double jackpotWinReward;
    }
}
