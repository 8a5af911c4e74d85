/*
 * Holds the data for one animation run in readonly fields: feature and animation ids, the trigger,
 * a run hash, cancellation data, the data message and the executers list. Only Ended is writable.
 * It starts as an empty delegate, so invoking it before anyone assigns a handler does nothing.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class AnimationContext
    {
        public readonly string RanAnimationHash;
        public readonly IDataMessage Message;
        public readonly List<IFeatureExecuter> Executing;
        public Action Ended = () => { };
        public readonly string FeatureId;
        public readonly string AnimId;
        public readonly string Trigger;
        public readonly CancellationContextDto CancellationContext;

        public AnimationContext(string featureId, string animId, string trigger, string ranAnimationHash, CancellationContextDto cancellationContext, IDataMessage message, List<IFeatureExecuter> executing)
        {
            Message = message;
            Executing = executing;
            RanAnimationHash = ranAnimationHash;
            FeatureId = featureId;
            AnimId = animId;
            Trigger = trigger;
            CancellationContext = cancellationContext;
        }
    }
}
