/*
 * Pool state: Active is 0, the default, or Closed.
 */
namespace BRITEVEX.Jackpot.API.Model
{
    public enum JackpotPoolStatus
    {
        Active,

        Closed
    }
}
