/*
 * Gives the last played machine as a nullable int that callers must check for null.
 */
namespace BRITEVEX.Contracts.Games
{
    public interface IGamer
    {
        int? LastPlayedMachine { get; }
    }
}
