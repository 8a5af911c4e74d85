/*
 * State lifecycle status; Active is an alias of Entered.
 */
namespace Evtero.States
{
    public enum StateStatus
    {
        Exited,
        Entering,
        Entered,
        Active = Entered,
    }
}
