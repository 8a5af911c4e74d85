namespace BRITEVEX.InApp.API.Model
{
    public enum UserActionType
    {
        Close,
        
        Action,

        ReadMore,

        ShowLess,

        CollectBonus,

        PauseAutoScroll,

        ResumeAutoScroll,

        // the name another version's bottom panel in-app icon (BottomPanelInAppIconController) gives the user's click on it
        Click = Action
    }
}
