/*
 * Reports whether the reels jackpot feature has collected any jackpot, reading the feature's model
 * DTO only when the feature is available.
 */
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates
{
	public class CheckIfCollectedJackpotExistsCommand : ICommandWithResult<bool>
	{
		/// <summary>
		/// Protected so a subclass can read a differently shaped DTO from the same info, as the
		/// multi-engine variant does.
		/// </summary>
		protected readonly IFeatureBuilderGeneralInfo JackpotInfo;

		public CheckIfCollectedJackpotExistsCommand(IFeatureBuilderGeneralInfo jackpotInfo)
		{
			JackpotInfo = jackpotInfo;
		}

		public virtual void Execute()
		{
			// When the feature is unavailable, Result is not assigned and keeps its previous
			// value, which is false on a fresh instance.
			if (JackpotInfo.IsAvailable)
			{
				var reelsJackpotModelDto = (ReelsJackpotModelDto) JackpotInfo.FeatureModelDto;

				Result = reelsJackpotModelDto.IsAnyJackpotCollected();
			}
		}

		public bool Result { get; protected set; }
	}
}
