/*
 * Carries whether the game-fields progressive just finished and which game fields come next; one
 * object serves as both model and view data.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition
{
	internal class GameFieldTransitionDto : IFeatureModelDto, IFeatureViewDto
	{
		public GameFieldTransitionDto(bool progressFinished, int[] gameFields)
		{
			this.ProgressFinished = progressFinished;
			this.GameFields = gameFields;
		}

		public readonly bool ProgressFinished;

		public readonly int[] GameFields;
	}
}
