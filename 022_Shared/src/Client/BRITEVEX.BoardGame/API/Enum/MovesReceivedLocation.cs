/*
 * Where moves were received; Arena is zero and so the default.
 */
namespace BRITEVEX.BoardGame.API.Enum
{
    public enum MovesReceivedLocation
    {
        Arena = 0,
        Machine = 1
    }
}
