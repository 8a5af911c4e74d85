/*
 * Wires the reels-jackpot popup feature together. One jackpot id array is shared by the detector,
 * which checks whether any listed jackpot was won, and by the data builder, which collects the won
 * prizes. The action source takes no ids because it reads them from the DTO.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotShowPopup
{
    public class ReelsJackpotShowPopupFeatureSet : FeatureSetBase
    {
        private readonly int[] _jackpotIds;

        public override string Id
        {
            get { return "ReelsJackpotShowPopupFeature"; }
        }

        public ReelsJackpotShowPopupFeatureSet(int[] jackpotIds)
        {
            _jackpotIds = jackpotIds;
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new ReelsJackpotShowPopupDataBuilder(_jackpotIds);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new ReelsJackpotShowPopupActionSource();
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new IsAnyJackpotWonFeatureDetector(_jackpotIds);
        }
    }
}
