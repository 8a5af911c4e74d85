/*
 * User action kinds counted from 0; Click is an alias of Action, 1.
 */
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
        Click = Action
    }
}
