namespace BRITEVEX.Shared.UserBonuses
{
    public enum BonusResponseStatus
    {        
        Success,
        Error,
        AlreadyCollected,
        // The success as the arena's bonus model extenders name it.
        Ok = Success
    }
}
