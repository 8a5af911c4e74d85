/*
 * Three movement directions, with None as the zero default value.
 */
namespace BRITEVEX.Arena.FriendScoreboard
{
	public enum MoveDirection
	{
		None,
		Forward,
		Backward
	}
}
