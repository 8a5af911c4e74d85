/*
 * Summarizes one board in a pick-game cycle: its id, its completion and position flags, and two
 * reward bundles from which it extracts coin amounts. Both coin properties follow the same steps
 * and return 0 when the bundle is Empty or has no matching unit.
 */
using System.Linq;
using BRITEVEX.Bundles.API.Model;
using BRITEVEX.SkuHandler.API.Model.Data;

namespace BRITEVEX.PickGame.API.Model
{
    public class PickGameBoardShortInfoModel
    {
        /// <summary>
        /// Id -1 with Empty bundles, so both coin properties return 0.
        /// </summary>
        public static readonly PickGameBoardShortInfoModel Empty = new PickGameBoardShortInfoModel(-1, BundleModel.Empty, false, BundleModel.Empty, false, false);

        public readonly int Id;
        public readonly bool IsFirstBoardInSubCycle;
        public readonly bool IsCompleted;
        public readonly bool IsLastBoard;
        public readonly BundleModel BoardReward;
        public readonly BundleModel PreviousSubCycleReward;

        public double PreviousCycleCoinsReward
        {
            get
            {
                if (PreviousSubCycleReward != BundleModel.Empty)
                {
                    // Takes the first unit whose SkuId equals this literal; CoinsReward uses the
                    // same literal, so change both together.
                    var coinsRewardModel = PreviousSubCycleReward.AllSkuUnits.FirstOrDefault(unit => unit.SkuId == "112");
                    if (coinsRewardModel == null)
                    {
                        return 0;
                    }
                    // The unit's Data is expected to be a SkuDataAmountModel; for any other type
                    // the as cast yields null and reading Amount throws.
                    return (coinsRewardModel.Data as SkuDataAmountModel).Amount;
                }
                return 0;
            }
        }

        public double CoinsReward 
        {
            get
            {
                if (BoardReward != BundleModel.Empty)
                {
                    var coinsRewardModel = BoardReward.AllSkuUnits.FirstOrDefault(unit => unit.SkuId == "112");
                    if (coinsRewardModel == null)
                    {
                        return 0;
                    }
                    return (coinsRewardModel.Data as SkuDataAmountModel).Amount;
                }
                return 0;
            }
        }

        public PickGameBoardShortInfoModel(int id, BundleModel boardReward, bool isFirstBoardInSubCycle, BundleModel previousSubCycleReward, bool isCompleted, bool isLastBoard)
        {
            Id = id;
            BoardReward = boardReward;
            IsFirstBoardInSubCycle = isFirstBoardInSubCycle;
            PreviousSubCycleReward = previousSubCycleReward;
            IsCompleted = isCompleted;
            IsLastBoard = isLastBoard;
        }
    }
}
