/*
 * Rebuilds the bonus feature list from a spin response. After Reset it adds the user-targeted
 * active feature triggers. It then adds an ICON feature when the response has a bonus and a
 * RANDOM_EVENT feature when SurpriseType equals 2, both for the chosen bonus room.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine
{
    using Machines.Slots.Games.Common.ExtendedStateMachine.Core;
    using BRITEVEX.GameNRE.Model;
    using BRITEVEX.Machines.Networking.Model;
    using System.Collections.Generic;

    public class BonusFeatureManagers : FeatureManagersBase
    {
        public override void Update(SpinResponseEx spinResponse)
        {
            Reset();
            UpdateByMessages(spinResponse.FeaturesTrigger);

            if (spinResponse.Bonus)
            {
                AddFeature(spinResponse.BonusChoosenRoom, "ICON");
            }

            if (spinResponse.SurpriseType == 2)
            {
                AddFeature(spinResponse.BonusChoosenRoom, "RANDOM_EVENT");
            }
        }

        public override void UpdateByMessages(IEnumerable<NreFeaturesTrigger> messages)
        {
            foreach (var item in messages.ByTargetType("USER").ByWinType(FeatureTypes.FeatureActiveTrigger))
            {
                // The first trigger value is truncated to int and used as the feature's first
                // argument.
                AddFeature((int)item.Values[0], item.TriggerType, item.TriggerId);
            }
        }
    }
}
