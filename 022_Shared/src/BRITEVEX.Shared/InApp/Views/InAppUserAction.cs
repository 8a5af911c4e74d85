namespace BRITEVEX.Shared.InApp.Views
{
    public enum InAppUserAction
    {
        Close,
        ExecuteAction,
        None // no tap of the user's: the popup ended by itself
    }
}
