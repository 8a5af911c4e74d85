/*
 * Wires the JackpotIndication feature under the id "JackpotIndication". The data builder and the
 * action source share the same jackpot ids, and the action source also gets the animation duration
 * and the indicator name pattern. Detection uses the default detector. The fields are protected so
 * that subclasses overriding the factory methods can reuse the configuration.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication
{
    public class JackpotIndicationFeatureSet : FeatureSetBase
    {
        protected readonly int[] JackpotIds;
        protected readonly int JackpotAnimationDuration;
        protected readonly string IndicatorsNamePattern;

        public JackpotIndicationFeatureSet(int jackpotAnimationDuration, int[] jackpotIds, string indicatorsNamePattern)
        {
            JackpotIds = jackpotIds;
            IndicatorsNamePattern = indicatorsNamePattern;
            JackpotAnimationDuration = jackpotAnimationDuration;
        }

        /// <summary>
        /// The animation code looks sets up under this same string, so the two must match.
        /// </summary>
        public override string Id => "JackpotIndication";

        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new JackpotIndicationDataBuilder(JackpotIds);
        }

        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new JackpotIndicationActionSource(JackpotAnimationDuration, JackpotIds, IndicatorsNamePattern);
        }
        
        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new DefaultFeatureDetector();
        }
    }
}
