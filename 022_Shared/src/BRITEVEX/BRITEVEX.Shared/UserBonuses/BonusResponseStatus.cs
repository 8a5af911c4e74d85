/*
 * Bonus response status. Ok is an alias for Success, so both are 0 and the default.
 */
namespace BRITEVEX.Shared.UserBonuses
{
    public enum BonusResponseStatus
    {        
        Success,
        Error,
        AlreadyCollected,
        Ok = Success
    }
}
