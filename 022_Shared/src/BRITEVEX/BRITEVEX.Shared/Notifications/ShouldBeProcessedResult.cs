/*
 * Three-state answer in which None (0, the default) is kept apart from Yes and No.
 */
namespace BRITEVEX.Shared.Notifications
{
    public enum ShouldBeProcessedResult
    {
        None,
        Yes,
        No
    }
}
