/*
 * Win kinds. SmallWin shares the value of Normal, and Non shares the value of None.
 */
namespace BRITEVEX.Machines
{
    public enum WinType
    {
        None,
        Normal,
        BigWin,
        BigWinAndDust,
        MegaWin,

        SmallWin = Normal,

        Non = None
    }
}
