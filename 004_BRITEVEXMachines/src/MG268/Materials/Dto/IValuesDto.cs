/*
 * Contract for a data object that exposes a plain array of integer values.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame268
{
    public interface IValuesDto
    {
        int[] Values { get; }
    }
}
