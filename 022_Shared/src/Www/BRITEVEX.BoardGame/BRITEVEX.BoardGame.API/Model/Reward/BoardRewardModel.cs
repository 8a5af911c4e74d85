/*
 * One reward, holding its SKU and its source; BoardRewardsListModel splits rewards by this source.
 */
namespace BRITEVEX.BoardGame.API.Model.Reward {
    public class BoardRewardModel {
        public readonly BoardRewardSkuModel Sku;
        public readonly BoardRewardSourceType Source;

        public BoardRewardModel(BoardRewardSkuModel sku, BoardRewardSourceType source) {
            Sku = sku;
            Source = source;
        }
    }
}
