/*
 * Room values: Default and Classic; Home, Lobby and Basic alias Default.
 */
namespace BRITEVEX.Arena.Arena.Arena
{
	public enum ArenaRoom
	{
		Default,
		Classic,
		Home = Default,
		Lobby = Default,
		ClassicArena = Classic,
		Basic = Default,
	}
}
