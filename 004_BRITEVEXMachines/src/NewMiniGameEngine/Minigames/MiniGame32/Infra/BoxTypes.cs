/*
 * Two kinds of pick box: one awards points, one awards picks.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame321
{
    public enum BoxTypes
    {
        WinPoints = 0,
        WinPicks = 1
    }
}
