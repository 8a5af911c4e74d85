/*
 * Reasons an auto-spin run can end, with None as the default value.
 */
namespace BRITEVEX.Machines.Events
{
    public enum AutoSpinsFinishReason
    {
        None,
        Bonus,
        Scatter,
        OutOfMoney,
        QuitTheMachine,
        UserDecision,
        AutoSpinEnded
    }
}
