/*
 * Finds the feature trigger for a progressive jackpot combination with the given target id. The
 * triggers are narrowed to combination-type triggers that target the progressive feature with that
 * id and have the progressive win type. A helper then resolves them against the full trigger list
 * and the type converter, and the first result is taken.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.ReelsJackpot
{
	public class GetJackpotCombinationFeatureTriggerCommand : ICommandWithResult<NreFeaturesTrigger>
	{
		private readonly NreFeaturesTrigger[] _featuresTriggers;
		private readonly int _targetId;
		private readonly IFeatureTypeConverter _featureTypeConverter;

		public GetJackpotCombinationFeatureTriggerCommand(NreFeaturesTrigger[] featuresTriggers, int targetId, IFeatureTypeConverter featureTypeConverter)
		{
			_featuresTriggers = featuresTriggers;
			_targetId = targetId;
			_featureTypeConverter = featureTypeConverter;
		}

		public void Execute()
		{
			// FirstOrDefault leaves Result null when nothing matches.
			Result = _featuresTriggers.AsEnumerable()
				.ByTriggerType(FeaturesJsonConstants.TargetType.COMBINATION)
				.ByTarget(FeaturesJsonConstants.Trigger.PROGRESSIVE_FEATURE, _targetId)
				.ByWinType(FeaturesType.Progressive)
				.GetFeatureTriggerWhereWinTypeIsTriggerTypeOld(_featuresTriggers, _featureTypeConverter)
				.FirstOrDefault();
		}

		public NreFeaturesTrigger Result { get; private set; }
	}
}
