/*
 * Result of a user's action on an in-app view: Close 0, ExecuteAction 1, None 2.
 * default(InAppUserAction) is Close, not None.
 */
namespace BRITEVEX.Shared.InApp.Views
{
    public enum InAppUserAction
    {
        Close,
        ExecuteAction,
        None
    }
}
