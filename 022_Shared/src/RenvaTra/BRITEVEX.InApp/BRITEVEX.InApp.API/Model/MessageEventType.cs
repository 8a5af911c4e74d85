namespace BRITEVEX.InApp.API.Model
{
    public enum MessageEventType
    {
        Other = 0,
        
        Login = 1,
        
        LevelUp = 2,
        
        TierUp = 3,

        OnDemand = 4, // Don't use. This event for dev purposes

        PollUnfinished = 5, // Used on client side
        
        PollFinished = 6, // Used on client side
        
        DailyDashLucy = 18,
    }
}
