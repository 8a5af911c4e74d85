/*
 * Result of a V1 PlayBonusGame call: picked items, combinations, round and game-over state.
 */
namespace BonusGame.Api.Model.Dto.V1
{
	public class BonusGameApiPlayDto
	{
		public ItemDto[] selectedItems;
		public CombinationDto[] combinations;
		public bool gameOver;
		public object info;
		public int roundId;
	}
}
