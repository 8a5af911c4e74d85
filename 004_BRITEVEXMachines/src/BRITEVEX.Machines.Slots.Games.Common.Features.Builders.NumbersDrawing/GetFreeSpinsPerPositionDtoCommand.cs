/*
 * Builds a per-trigger free-spins result. It keeps the FreeSpins triggers of ICON type that have
 * values, and pairs each trigger id with the sum of its free-spin values. Result stays null until
 * Execute runs.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.NumbersDrawing;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.NumbersDrawing
{
	public class GetFreeSpinsPerPositionDtoCommand : ICommandWithResult<FreeSpinsPerPositionDto>
	{
		private const string IconTriggerType = "ICON";

		private readonly NreFeaturesTrigger[] _featuresTrigger;

		public GetFreeSpinsPerPositionDtoCommand(NreFeaturesTrigger[] featuresTrigger)
		{
			_featuresTrigger = featuresTrigger;
		}

		public void Execute()
		{
			// A null trigger array is treated as empty, so Result then holds no infos. Each
			// trigger is wrapped in a one-element array so that GetFreeSpinsValues sums that
			// trigger alone.
			var infos = (_featuresTrigger ?? new NreFeaturesTrigger[0])
				.ByWinType(FeaturesType.FreeSpins)
				.ByTriggerType(IconTriggerType)
				.Where(trigger => trigger.Values != null)
				.Select(trigger => new FreeSpinsPerPositionInfo(trigger.TriggerId, new[] { trigger }.GetFreeSpinsValues().Sum()))
				.ToArray();

			Result = new FreeSpinsPerPositionDto(infos);
		}

		public FreeSpinsPerPositionDto Result { get; private set; }
	}
}
