/*
 * Holds jackpot reward data for a pick: which jackpot made progress, the list of jackpots and any
 * win. The Empty sentinels on the reward and win types stand for none, and the Has properties
 * compare against them.
 */
using Core.Utils;

namespace BRITEVEX.PickGame.API.Model.Rewards
{
    public class PickGameJackpotRewardModel : PickGameBaseRewardModel
    {
        public readonly int ProgressedJackpotIndex;
        public readonly PickGameJackpotModel[] Jackpots;
        public readonly PickGameJackpotWinModel JackpotWin;

        /// <summary>
        /// Sentinel with sku "unknown" and index -1, so both HasWinJackpot and HasJackpotProgress
        /// are false.
        /// </summary>
        public static readonly PickGameJackpotRewardModel Empty = new PickGameJackpotRewardModel("unknown", -1, Array<PickGameJackpotModel>.Empty, PickGameJackpotWinModel.Empty);

        public PickGameJackpotRewardModel(string skuId, int progressedJackpotIndex, PickGameJackpotModel[] jackpots, PickGameJackpotWinModel jackpotWin) : base(skuId)
        {
            ProgressedJackpotIndex = progressedJackpotIndex;
            Jackpots = jackpots;
            JackpotWin = jackpotWin;
        }

        public bool HasWinJackpot => JackpotWin != PickGameJackpotWinModel.Empty;

        /// <summary>
        /// Index 0 counts as progress. Only negative values mean none.
        /// </summary>
        public bool HasJackpotProgress => ProgressedJackpotIndex >= 0;
    }

    /// <summary>
    /// One jackpot's position and amount.
    /// </summary>
    public class PickGameJackpotModel
    {
        public readonly int Index;
        public readonly double Amount;

        public PickGameJackpotModel(int index, double amount)
        {
            Index = index;
            Amount = amount;
        }
    }

    public class PickGameJackpotWinModel
    {
        public readonly double RewardAmount;
        public readonly string BonusId;

        /// <summary>
        /// Sentinel with reward -1. HasWinJackpot compares against this exact instance.
        /// </summary>
        public static readonly PickGameJackpotWinModel Empty = new PickGameJackpotWinModel(-1, string.Empty);

        public PickGameJackpotWinModel(double rewardAmount, string bonusId)
        {
            RewardAmount = rewardAmount;
            BonusId = bonusId;
        }
    }
}
