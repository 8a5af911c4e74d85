/*
 * Multi-engine variant of the collected-jackpot check. The feature DTO holds one reels jackpot DTO
 * per engine, and only the first non-null one is checked.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates
{
	public class CheckIfCollectedJackpotExistsInMultiEngineCommand : CheckIfCollectedJackpotExistsCommand
	{
		public CheckIfCollectedJackpotExistsInMultiEngineCommand(IFeatureBuilderGeneralInfo jackpotInfo) : base(jackpotInfo)
		{
		}

		public override void Execute()
		{
			if (JackpotInfo.IsAvailable)
			{
				var multiEngineDto = (MultiEngineDto<ReelsJackpotModelDto>) JackpotInfo.FeatureModelDto;

				// First throws InvalidOperationException if Dtos is empty or all null; entries
				// after the first non-null one are ignored.
				Result = multiEngineDto.Dtos
					.Where(f => f != null)
					.First()
					.IsAnyJackpotCollected();
			}
		}
	}
}
