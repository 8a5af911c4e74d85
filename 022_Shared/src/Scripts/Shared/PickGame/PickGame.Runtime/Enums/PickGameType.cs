/*
 * Pick game variants; Unknown is 0, which is what an unset field reads as.
 */
namespace BRITEVEX.PickGame.API.Enum
{
    public enum PickGameType
    {
        Unknown,
        BlastGame,
        DoorsGame
    }
}
