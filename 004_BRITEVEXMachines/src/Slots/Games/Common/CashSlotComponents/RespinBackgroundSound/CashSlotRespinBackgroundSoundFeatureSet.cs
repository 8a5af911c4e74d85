/*
 * Wires the respin background sound feature together. A respin detector decides when it applies, a
 * data builder receives the injected sound change condition, and an action source turns the result
 * into sound actions. Its id is the shared feature-set constant.
 */
using System;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.RespinBackgroundSound
{
    internal class CashSlotRespinBackgroundSoundFeatureSet : FeatureSetBase
    {
        /// <summary>
        /// Stored and handed to each data builder this set creates; it decides when the intensive
        /// sound name is used.
        /// </summary>
        private Func<SpinResponseEx, bool> _soundChangeCondition;

        public CashSlotRespinBackgroundSoundFeatureSet(Func<SpinResponseEx, bool> soundChangeCondition)
        {
            _soundChangeCondition = soundChangeCondition;
        }

        public override string Id => CashSlotRespinBackgroundSoundConstants.RespinBackgroundSoundFeatureId;

        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new RespinFeatureDetector(new global::BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.Respin.Implementations.FeatureRespinDetectorCommandFactory());
        }

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new CashSlotRespinBackgroundSoundFeatureDataBuilder(_soundChangeCondition);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new CashSlotRespinBackgroundSoundFeatureActionSource();
        }
    }
}
