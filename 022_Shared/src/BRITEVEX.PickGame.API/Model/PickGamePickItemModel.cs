/*
 * Holds the result of one pick: the cell picked, extra picks, outcome, reward amount and reward
 * list. RealPickResult works out what the pick actually was from the cell type and the sku ids in
 * the reward list. The coin and jackpot properties build on it or search the list for the jackpot
 * sku. Each property is recomputed on every read.
 */
using Core.Utils;
using BRITEVEX.PickGame.API.Enum;
using BRITEVEX.PickGame.API.Model.Rewards;
using System.Linq;

namespace BRITEVEX.PickGame.API.Model
{
    public class PickGamePickItemModel
    {
        public readonly PickGameItemInfoModel Item;
        public readonly int ExtraPicksAmount;
        public readonly PickItemOutcome Outcome;
        public readonly bool ExtraPickUsed;
        public readonly double RewardAmount;
        public readonly PickGameBaseRewardModel[] RewardInfoList;

        /// <summary>
        /// Sentinel that uses the empty item and an empty reward list.
        /// </summary>
        public static readonly PickGamePickItemModel Empty = new PickGamePickItemModel(PickGameItemInfoModel.Empty, 0, PickItemOutcome.Unknown, false, 0, Array<PickGameBaseRewardModel>.Empty);

        public PickGamePickItemModel(PickGameItemInfoModel item, int extraPicksAmount, PickItemOutcome outcome, bool extraPickUsed, double rewardAmount, PickGameBaseRewardModel[] rewardInfoList)
        {
            Item = item;
            ExtraPicksAmount = extraPicksAmount;
            Outcome = outcome;
            ExtraPickUsed = extraPickUsed;
            RewardAmount = rewardAmount;
            RewardInfoList = rewardInfoList;
        }

        /// <summary>
        /// Only GrandPrize, Empty and SmallPrize cells are resolved here. Every other cell type
        /// returns Unknown.
        /// </summary>
        public PickGameItemType RealPickResult
        {
            get
            {
                switch (Item.Type)
                {
                    case PickGameItemType.GrandPrize:
                        return Item.Type;
                    case PickGameItemType.Empty:
                        // JackpotReward gives a non-Empty result only when the list holds a
                        // "200004" entry. That entry is then fetched again with a safe cast.
                        if (JackpotReward != PickGameJackpotRewardModel.Empty)
                        {
                            PickGameJackpotRewardModel reward = RewardInfoList
                                .FirstOrDefault(r => r.SkuId == "200004") as PickGameJackpotRewardModel;

                            // An index of -1 means no progress, so the pick stays Empty.
                            if (reward != null && reward.ProgressedJackpotIndex > -1)
                            {
                                return PickGameItemType.JackpotSymbol;
                            }
                        }

                        return PickGameItemType.Empty;
                    case PickGameItemType.SmallPrize:
                        // Ids are checked over the whole list in a fixed priority: "43", then
                        // "37", then "114", then "0". Example: a list holding "0" and "37" gives
                        // Gems. This differs from PickGameItemInfoModel, which goes by unit order.
                        if (RewardInfoList.Any(r => r.SkuId == "43"))
                        {
                            return PickGameItemType.SlotoCards;
                        }
                        else if (RewardInfoList.Any(r => r.SkuId == "37"))
                        {
                            return PickGameItemType.Gems;
                        }
                        else if (RewardInfoList.Any(r => r.SkuId == "114"))
                        {
                            return PickGameItemType.MilestoneUpgrade;
                        }
                        else if (RewardInfoList.Any(r => r.SkuId == "0"))
                        {
                            return PickGameItemType.SmallPrize;
                        }
                        // A small prize with none of these ids falls through to Unknown.
                        break;
                }

                return PickGameItemType.Unknown;
            }
        }

        /// <summary>
        /// RealPickResult is recomputed for each comparison.
        /// </summary>
        public bool HasCoinsReward => RealPickResult == PickGameItemType.SmallPrize || RealPickResult == PickGameItemType.GrandPrize || RealPickResult == PickGameItemType.LastPrize;

        public bool HasWinJackpot
        {
            get
            {
                // The direct cast requires any "200004" entry to be a PickGameJackpotRewardModel,
                // or it throws.
                PickGameJackpotRewardModel reward = (PickGameJackpotRewardModel)RewardInfoList.FirstOrDefault(i => i.SkuId == "200004");
                return reward != null && reward.JackpotWin != PickGameJackpotWinModel.Empty;
            }
        }

        public PickGameJackpotRewardModel JackpotReward
        {
            get
            {
                PickGameJackpotRewardModel reward = (PickGameJackpotRewardModel)RewardInfoList.FirstOrDefault(i => i.SkuId == "200004");
                // Falls back to the Empty sentinel, so callers can compare instead of checking for
                // null.
                return reward ?? PickGameJackpotRewardModel.Empty;
            }
        }
    }
}
