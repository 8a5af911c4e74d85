/*
 * Assembles the clash popup feature from a detector, a stub data builder, the popup action source
 * and a resource monitor. The constructor values pass unchanged into the detector and the action
 * source.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders;
using BRITEVEX.Machines.Slots.Games.Common.Features.ResourceMonitors;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.Popup
{
    internal class ClashPopupFeatureSet : FeatureSetBase
    {
        private readonly int _clashFeatureFreeSpinId;
        private readonly string _holderId;

        public ClashPopupFeatureSet(int clashFeatureFreeSpinId, string holderId)
        {
            _clashFeatureFreeSpinId = clashFeatureFreeSpinId;
            _holderId = holderId;
        }

        public override string Id => "clash_popup_feature";

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new ClashPopupFeatureDetector(_clashFeatureFreeSpinId);
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new StubFeatureDataBuilder();
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new ClashPopupFeatureActionSource(_holderId);
        }

        /// <summary>
        /// Watches the same popup path that the action source loads and disposes, so a change to
        /// this path must be made in RunAnimation, EndAnimation and here.
        /// </summary>
        protected override FeatureResourceMonitorBase CreateFeatureResourceMonitor() => new SimpleResourceMonitor("slot/popups/freespins/clashStart.object");
    }
}
