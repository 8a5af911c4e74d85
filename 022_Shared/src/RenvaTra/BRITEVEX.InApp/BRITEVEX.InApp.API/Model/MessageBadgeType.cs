/*
 * Badge kinds; None is explicitly 0, and the rest follow from 1 to 5.
 */
namespace BRITEVEX.InApp.API.Model
{
    /// <summary>
    /// Used on server
    /// </summary>
    public enum MessageBadgeType
    {
        None = 0,
        
        NewGame,
        
        Featured,
        
        Exclusive,
        
        HotToday,
        
        VipOnly
    }
}
