/*
 * Wires the cash slot respin feature under the id "Respin". RespinFeatureDetector detects it,
 * CashSlotRespinFeatureDataBuilder turns responses into DTOs, and
 * CashSlotRespinFeatureActionSource builds its animations.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Implementations;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Respins
{
    internal class CashSlotRespinFeatureSet : FeatureSetBase
    {
        public override string Id
        {
            // CashSlotUpdateCounterFeatureComponent looks the feature up by this same string.
            get { return "Respin"; }
        }

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new RespinFeatureDetector(new FeatureRespinDetectorCommandFactory());
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new CashSlotRespinFeatureDataBuilder();
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new CashSlotRespinFeatureActionSource();
        }
    }
}
