/*
 * Result codes where Fail is -1, Success is the zero default, and the rest run from 1 to 4.
 */
namespace BRITEVEX.Shared.Analytics.Events
{
    public enum InAppEventResult
    {
        Fail = -1,
        Success = 0,
        Cancel = 1,
        Expired = 2,
        Postponed = 3,
        Disabled = 4
    }
}
