/*
 * Gives event bus bet info a single method that reports the full total bet as a double.
 */
namespace BRITEVEX.EventBusExtensions.BetInfo
{
    public interface IBetInfoDto
    {
        double GetFullTotalBet();
    }
}
