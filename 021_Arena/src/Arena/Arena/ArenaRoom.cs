namespace BRITEVEX.Arena.Arena.Arena
{
	public enum ArenaRoom
	{
		Default,
		Classic,
	}
}
