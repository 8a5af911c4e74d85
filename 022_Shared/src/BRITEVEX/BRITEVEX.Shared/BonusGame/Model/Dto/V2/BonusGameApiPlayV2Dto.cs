/*
 * Base result type for V2 PlayBonusGame<T>: round, game-over flag, selected item ids.
 */
using SYDENOR.Common.Dto;

namespace BonusGame.Api.Model.Dto.V2
{
	public class BonusGameApiPlayV2Dto : IDto
	{
		public int roundId;
		public bool gameOver;
		public int[] selectedItemIds;
	}
}
