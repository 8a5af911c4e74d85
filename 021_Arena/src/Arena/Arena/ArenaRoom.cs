namespace BRITEVEX.Arena.Arena.Arena
{
	public enum ArenaRoom
	{
		Default,
		Classic,
		Home = Default,
		Lobby = Default,
		ClassicArena = Classic,
		// SlimArenaController's name for the main room it sends the player back to
		Basic = Default,
	}
}
