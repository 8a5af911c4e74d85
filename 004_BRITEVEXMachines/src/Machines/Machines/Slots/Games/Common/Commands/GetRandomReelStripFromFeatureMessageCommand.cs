/*
 * Picks the reel-strip message from a feature trigger that is a combination trigger of type
 * "RANDOM_REEL_STRIPS", if one exists. Execute filters the triggers, takes the first match and
 * casts that trigger's first value, so Result is only meaningful after Execute.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
    public class GetRandomReelStripFromFeatureMessageCommand : ICommandWithResult<NreReelStripMessage>
    {
        private readonly NreFeaturesTrigger[] _featuresTrigger;

        public GetRandomReelStripFromFeatureMessageCommand(NreFeaturesTrigger[] featuresTrigger)
        {
            _featuresTrigger = featuresTrigger;
        }

        public void Execute()
        {
            var winTriggers = _featuresTrigger.AsEnumerable()
                .ByWinType(FeaturesType.Combination)
                .ByTriggerType("RANDOM_REEL_STRIPS")
                .ToArray();

            if (winTriggers.Length > 0)
            {
                // Only the first matching trigger and its first value are used; any other matches
                // are ignored.
                Result = (NreReelStripMessage)winTriggers[0].Values[0];
            }
            else
            {
                // A null Result means no matching trigger was present.
                Result = null;
            }
        }

        public NreReelStripMessage Result { get; private set; }
    }
}
