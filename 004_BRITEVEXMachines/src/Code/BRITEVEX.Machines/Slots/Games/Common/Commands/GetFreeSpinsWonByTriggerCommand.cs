/*
 * Keeps the feature triggers whose win type is FREE_SPINS and whose trigger type equals the
 * requested one. The matches are copied into a new array, which is empty rather than null when
 * nothing matches.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands
{
	public class GetFreeSpinsWonByTriggerCommand : ICommandWithResult<NreFeaturesTrigger[]>
	{
		private readonly NreFeaturesTrigger[] _featureTriggers;
		private readonly string _triggerType;

		public GetFreeSpinsWonByTriggerCommand(NreFeaturesTrigger[] featureTriggers, string triggerType)
		{
			_featureTriggers = featureTriggers;
			_triggerType = triggerType;
		}

		public void Execute()
		{
			Result = _featureTriggers.AsEnumerable().ByWinType(FeaturesType.FREE_SPINS).ByTriggerType(_triggerType).ToArray();
		}

		public NreFeaturesTrigger[] Result { get; private set; }
	}
}
