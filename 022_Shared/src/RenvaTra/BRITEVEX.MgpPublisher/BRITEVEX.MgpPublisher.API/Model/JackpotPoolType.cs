/*
 * Pool tiers counted 0 to 3, from Minor through Super.
 */
namespace BRITEVEX.Jackpot.API.Model
{
    public enum JackpotPoolType
    {
        Minor,

        Major,

        Grand,

        Super
    }
}
