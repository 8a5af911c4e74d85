/*
 * An immutable reward pairing a coin amount with a card package id, used as a board's finish or
 * completion reward.
 */
namespace BRITEVEX.BoardGame.API.Model.Reward {

    public class BoardRewardCombinedModel {

        public readonly double Coins;
        public readonly string SlotoCardPackageId;

        public BoardRewardCombinedModel(double coins, string slotoCardPackageId) {
            Coins = coins;
            SlotoCardPackageId = slotoCardPackageId;
        }
    }

}
