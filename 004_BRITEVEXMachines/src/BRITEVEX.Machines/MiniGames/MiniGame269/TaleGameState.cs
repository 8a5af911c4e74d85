/*
 * Tale game states: Continue is 0, followed by Start, End and BigWin.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame269
{
    public enum TaleGameState
    {
        Continue = 0,
        Start,
        End,
        BigWin
    }
}
