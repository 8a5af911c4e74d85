/*
 * Payload for the start-feature event: the feature to run, a source the receiver cancels to signal
 * that the feature has finished, and a token the sender cancels to ask for a skip. The finished
 * side is passed as a source and the skip side as a token, so each party can trigger only its own
 * signal.
 */
using System.Threading;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Games.Common.FeatureManager.AbstractAction
{
    public class StartFeatureEventData : IEventData
    {
        public readonly FeatureIdentifier FeatureIdentifier;
        public CancellationTokenSource FeatureFinishedTokenSource { get; }
        public readonly CancellationToken FeatureSkipToken;

        public StartFeatureEventData(FeatureIdentifier featureIdentifier, CancellationTokenSource featureFinishedTokenSource, CancellationToken featureSkipToken)
        {
            FeatureIdentifier = featureIdentifier;
            FeatureFinishedTokenSource = featureFinishedTokenSource;
            FeatureSkipToken = featureSkipToken;
        }
    }
}
