using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.NumbersDrawing;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.NumbersDrawing
{
	/// <summary>
	/// The free spins the numbers drawing won on the reels: each free-spins trigger of an icon (trigger type "ICON",
	/// whose trigger id is the icon's position on the reels, as the reels' jackpot texts read theirs) with the free
	/// spins it won there. None: the feature did not come.
	/// </summary>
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
