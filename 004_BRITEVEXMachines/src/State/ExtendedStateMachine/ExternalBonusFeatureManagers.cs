/*
 * Rebuilds the external bonus feature list from a spin response. A bonus response adds only an
 * ICON feature for the chosen room and ignores the triggers. Otherwise every external bonus
 * feature trigger is added.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine
{
    using Core;

    public class ExternalBonusFeatureManagers : FeatureManagersBase
    {
        public override void Update(SpinResponseEx spinResponse)
        {
            Reset();

            if (spinResponse.Bonus)
            {
                AddFeature(spinResponse.BonusChoosenRoom, "ICON");
                return;
            }

            UpdateByMessages(spinResponse.FeaturesTrigger);
        }

        public override void UpdateByMessages(IEnumerable<NreFeaturesTrigger> messages)
        {
            foreach (NreFeaturesTrigger message in messages.ByWinType(FeatureTypes.ExternalBonusFeatureTrigger))
            {
                // TriggerId fills both the first and the last argument.
                AddFeature(message.TriggerId, message.TriggerType, message.TriggerId);
            }
        }
    }
}
