/*
 * Game type ids; Renvatra is 2, so the default 0 has no name.
 */
namespace BRITEVEX.Analytics
{
    public enum GameType
    {
        Renvatra = 2,
    }
}
