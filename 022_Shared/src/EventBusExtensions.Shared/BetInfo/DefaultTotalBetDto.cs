/*
 * Holds a fixed total bet given at construction and returns it unchanged from GetFullTotalBet.
 */
namespace BRITEVEX.EventBusExtensions.BetInfo
{
    public class DefaultTotalBetDto : IBetInfoDto
    {
        private readonly double _totalBet;

        public DefaultTotalBetDto(double totalBet)
        {
            _totalBet = totalBet;
        }

        public double GetFullTotalBet()
        {
            return _totalBet;
        }
    }
}
