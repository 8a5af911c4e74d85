/*
 * Bundles the multi-jackpot detector, data builder and action source under the id "MultiJackpot".
 * The detector and the builder get the same jackpot id array, so detection and reward collection
 * cover the same jackpots. The action source uses its default setting and does not update the
 * balance before the popup.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MultiJackpot
{
    public class MultiJackpotFeatureSet : FeatureSetBase
    {
        protected readonly int[] JackpotIds;

        public MultiJackpotFeatureSet(int[] jackpotIds)
		{
			JackpotIds = jackpotIds;
		}

        public override string Id
        {
            get { return "MultiJackpot"; }
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new MultiJackpotActionSource();
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new MultiJackpotDataBuilder(JackpotIds);
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new MultiJackpotFeatureDetector(JackpotIds);
        }
    }
}
