namespace BRITEVEX.Machines.MiniGames.MiniGame268
{
    /// <summary>A start or restore answer carrying the tip jar game's goal values (the last one is the game's top).</summary>
    public interface IValuesDto
    {
        int[] Values { get; }
    }
}
