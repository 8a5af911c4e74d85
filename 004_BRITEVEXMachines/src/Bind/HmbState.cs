/*
 * Four states, Off, On, InProgress and Completed, whose transitions IHmbTracker reports.
 */
namespace BRITEVEX.Machines.Bind
{
    public enum HmbState
    {
        Off,
        On,
        InProgress,
        Completed 
    }
}
