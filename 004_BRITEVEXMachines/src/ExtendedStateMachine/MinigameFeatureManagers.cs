/*
 * Rebuilds the set of minigame features from each spin response, drawing on trigger messages, a
 * qualifying scatter and a surprise event.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine
{
    public class MinigameFeatureManagers : FeatureManagersBase
    {
        public override void Update(SpinResponseEx spinResponse)
        {
            // Reset comes first so that features from an earlier response don't carry over into
            // this one.
            Reset();

            UpdateByMessages(spinResponse.FeaturesTrigger);
            if (spinResponse.Scatter)
            {
                // Only these three scatter types add the ICON feature. Example: Scatter true with
                // ScatterType PAYING and SurpriseType 1 calls AddFeature with MinigameId twice,
                // first as ICON and then as RANDOM_EVENT.
                if (spinResponse.ScatterType == "MINI_GAME" || spinResponse.ScatterType == "PAYING"
                    || spinResponse.ScatterType == "PAYING_WITHOUT_CHOOSE")
                {
                    AddFeature(spinResponse.MinigameId, "ICON");
                }
            }
            if (spinResponse.SurpriseType == 1)
                AddFeature(spinResponse.MinigameId, "RANDOM_EVENT");
        }

        public override void UpdateByMessages(IEnumerable<GameNRE.Model.NreFeaturesTrigger> messages)
        {
            foreach (var feature in messages.ByTargetType("USER")
                                            .ByWinType(GameNRE.Model.FeaturesType.Minigame))
            {
                // The first element of Values, cast to int, becomes the feature id, and the
                // message's trigger type and trigger id are passed along with it.
                AddFeature((int)feature.Values[0], feature.TriggerType, feature.TriggerId);
            }
        }
    }
}
