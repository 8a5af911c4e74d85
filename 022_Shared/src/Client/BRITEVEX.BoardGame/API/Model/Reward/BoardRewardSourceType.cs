/*
 * Reward source; Unknown is -1, so the zero default is Cell.
 */
namespace BRITEVEX.BoardGame.API.Model.Reward
{
	public enum BoardRewardSourceType
	{
		Unknown = -1,
		Cell = 0,
		Board = 1,
		Challenge = 2
	}
}
