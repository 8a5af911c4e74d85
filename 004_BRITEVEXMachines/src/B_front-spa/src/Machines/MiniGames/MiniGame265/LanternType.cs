namespace BRITEVEX.Machines.MiniGames.MiniGame265
{
	/// <summary>What a lantern holds (the server's zIcons value): more picks or free spins.</summary>
	public enum LanternType
	{
		Picks = 0,
		FreeSpins = 1
	}
}
