using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Detectors;
using BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication.Obsoleted
{
    /// <summary>
    /// Represents feature JackpotIndication
    /// </summary>
    [System.Obsolete("use JackpotIndicationFeatureSet instead")]
    public class JackpotIndicationFeatureSetOld : FeatureSetBase
    {
        /// <summary>
        /// IDs of jackpot
        /// </summary>
        protected readonly int[] JackpotIds;

        private readonly int _jackpotAnimationDuration;
        private readonly string[] _indicatorsName;

        /// <summary>
        /// Initializes a new instance of the <see cref="JackpotIndicationFeatureSetOld"/> class.
        /// </summary>
        /// <param name="jackpotAnimationDuration">The jackpot animation duration.</param>
        /// <param name="jackpotIds">The jackpot ids.</param>
        /// <param name="indicatorsName">The indicator name.</param>
        public JackpotIndicationFeatureSetOld(int jackpotAnimationDuration, int[] jackpotIds, string[] indicatorsName)
        {
            JackpotIds = jackpotIds;
            _indicatorsName = indicatorsName;
            _jackpotAnimationDuration = jackpotAnimationDuration;
        }

        /// <summary>
        /// Creates the feature data builder.
        /// </summary>
        /// <returns></returns>
        protected override FeatureDataBuilderBase CreateFeatureDataBuilder()
        {
            return new JackpotIndicationDataBuilderOld(JackpotIds);
        }

        /// <summary>
        /// Gets the unique feature identifier/name.
        /// </summary>
        public override string Id
        {
            get { return "JackpotIndication"; }
        }

        /// <summary>
        /// Creates the feature action source.
        /// </summary>
        /// <returns></returns>
        protected override FeatureActionSourceBase CreateFeatureActionSource()
        {
            return new JackpotIndicationActionSourceOld(_jackpotAnimationDuration, JackpotIds, _indicatorsName);
        }

        /// <summary>
        /// Creates the feature detector, which manages feature-related event/animations triggering and dispatching.
        /// </summary>
        /// <returns></returns>
        protected override FeatureDetectorBase CreateFeatureDetector()
        {
            return new DefaultFeatureDetector();
        }
    }
}
