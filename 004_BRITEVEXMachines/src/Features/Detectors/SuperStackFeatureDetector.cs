/*
 * Detects super stacks in the current response whose lead icon id is one of the configured ids.
 */
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors
{
    public class SuperStackFeatureDetector : FeatureDetectorBase
    {
        private readonly int[] _superStackIconIds;

        public SuperStackFeatureDetector(int[] superStackIconIds)
        {
            _superStackIconIds = superStackIconIds;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            return CustomDetectCore(featureContext.CurrentResponse);
        }

        private bool CustomDetectCore(SpinResponseEx response)
        {
            // The null and length checks short-circuit, so an absent or empty SuperStacks array
            // yields false before any lead ids are read.
            return response.SuperStacks != null 
                && response.SuperStacks.Length > 0 
                && SuperStacksHaveCorrectLeadIconId(response.SuperStacks);
        }

        private bool SuperStacksHaveCorrectLeadIconId(NreSuperStacks[] superStacks)
        {
            // For configured ids {7, 9} and stacks with lead ids 3 and 9, Any stops at the second
            // stack and returns true.
            return superStacks.Any(stack => _superStackIconIds.Contains(stack.leadIconId));
        }
    }
}
