/*
 * Decides whether the win-line feature fires for a response: without a filter any combination
 * counts, with one at least one combination must pass it against the first slot parameters.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination
{
    using System.Linq;
    using Abstract;
    using Contract;
    using FeatureEvent;
    using Networking.Interfaces;
    using Slots.Info;

    public class WinLineCombinationFeatureDetector : FeatureDetectorBase
    {
        private readonly IWinLineCombinationFilter _filter;
        protected SlotParams SlotParams;

        public WinLineCombinationFeatureDetector(IWinLineCombinationFilter filter = null)
        {
            _filter = filter;
        }

        protected override void OnInitialize(IFeatureInitializeDataContext initializeContext)
        {
            // Only the first slot parameters entry is kept; First throws on an empty list.
            SlotParams = initializeContext.SlotParameters.First();
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            ICombinationModel combinationTuple = featureContext.CurrentResponse.Combination;

            if (_filter != null)
            {
                return combinationTuple.GetAll().Any(l => _filter.Filter(l, SlotParams));
            }

            return combinationTuple.HasCombination;
        }
    }
}
