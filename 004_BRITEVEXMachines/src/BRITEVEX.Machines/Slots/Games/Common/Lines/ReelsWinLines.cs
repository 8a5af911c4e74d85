/*
 * Declares a win-line enum whose only member, Scatter, equals zero.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Lines
{
    public enum ReelsWinLines
    {
        Scatter = 0
    }
}
