/*
 * Step kinds numbered 0 to 5; Unknown, at 0, is the default value.
 */
namespace BRITEVEX.Adventures.API.Dto
{
    public enum AdventuresStepType
    {
        Unknown = 0,
        Machine = 1,
        Paystation = 2,
        Chest = 3,
        MiniGameStation = 4,
        CommunalJackpotWheel = 5
    }
}
