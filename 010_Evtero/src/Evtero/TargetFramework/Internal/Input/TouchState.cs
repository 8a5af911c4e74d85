/*
 * Touch phase; Unknown is the zero default, followed by Begin, Move and End.
 */
namespace Evtero.Input
{
    public enum TouchState
    {
        Unknown,
        Begin,
        Move,
        End
    }
}
