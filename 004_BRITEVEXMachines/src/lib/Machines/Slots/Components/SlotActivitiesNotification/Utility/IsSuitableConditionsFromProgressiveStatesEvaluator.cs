/*
 * Decides whether any checkpoint in any progressive state of a spin response satisfies a
 * caller-supplied win-type test. Predicates build one instance per check, and a null state list or
 * a null checkpoint list counts as no match.
 */
using System;
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Utility
{
    public class IsSuitableConditionsFromProgressiveStatesEvaluator
    {
        private readonly SpinResponseEx _nreSpinResponse;
        private readonly Func<NreCheckpoint, bool> _isSuitableWinType;

        public IsSuitableConditionsFromProgressiveStatesEvaluator(SpinResponseEx nreSpinResponse,
            Func<NreCheckpoint, bool> isSuitableWinType)
        {
            if (nreSpinResponse == null || isSuitableWinType == null)
            {
                // Both arguments are required, because Evaluate dereferences the response and the
                // test without null checks.
                throw new ArgumentNullException();
            }

            _nreSpinResponse = nreSpinResponse;
            _isSuitableWinType = isSuitableWinType;
        }

        public bool Evaluate()
        {
            return IsSuitableConditionsFromProgressiveStates(_nreSpinResponse);
        }

        private bool IsSuitableConditionsFromProgressiveStates(SpinResponseEx nreSpinResponse)
        {
            // A null ProgressiveStates list yields false, so a response without progressive data
            // contributes 0 to the predicate counts.
            return nreSpinResponse.ProgressiveStates != null &&
                   nreSpinResponse.ProgressiveStates.Any(IsAnySuitableCheckpoint);
        }

        private bool IsAnySuitableCheckpoint(NreProgressiveState nreProgressiveState)
        {
            return nreProgressiveState.checkpoints != null &&
                   nreProgressiveState.checkpoints.Any(_isSuitableWinType);
        }
    }
}
