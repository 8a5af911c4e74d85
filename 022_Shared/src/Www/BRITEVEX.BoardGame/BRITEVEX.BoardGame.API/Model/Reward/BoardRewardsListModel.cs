/*
 * Wraps an array of rewards and answers questions about it by scanning the array on each call.
 * Rewards whose source is Challenge count as map prizes and all others as board prizes. The two
 * Filter methods split the list on that rule into new lists.
 */
using System.Linq;
using SYDENOR.Common.Model;

namespace BRITEVEX.BoardGame.API.Model.Reward {

    public class BoardRewardsListModel {
        public static readonly BoardRewardsListModel Empty = new BoardRewardsListModel(new BoardRewardModel[0]);

        public readonly BoardRewardModel[] Rewards;

        public bool HasRewards => Rewards.Length > 0;

        public bool HasChallengeFinishReward => Rewards.Any(r => r.Source == BoardRewardSourceType.Challenge);

        public bool HasMultipliedReward => Rewards.Any(r => r.Sku.Id == SkuId.BoardGameMultiplier);

        public bool HasSlotoCardsReward => Rewards.Any(r => r.Sku.Id == SkuId.SlotoCards);

        public BoardRewardsListModel(BoardRewardModel[] rewards) {
            Rewards = rewards;
        }

        /// <summary>
        /// Checks only each reward's SKU id and ignores its source.
        /// </summary>
        public bool HasBoardFinishReward(SkuId skuId) {
            return Rewards.Any(r => r.Sku.Id == skuId);
        }

        public BoardRewardsListModel FilterOnlyBoardPrize() {
            return new BoardRewardsListModel(Rewards.Where(r => r.Source != BoardRewardSourceType.Challenge).ToArray());
        }

        public BoardRewardsListModel FilterOnlyMapPrize() {
            return new BoardRewardsListModel(Rewards.Where(r => r.Source == BoardRewardSourceType.Challenge).ToArray());
        }
    }
}
