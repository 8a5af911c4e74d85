namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot
{
    /// <summary>
    /// Вычисляет количество выигрыша для джекпота
    /// </summary>
    public interface IReelsJackpotPrizePoolCalculator
    {
        double CalculatePrizePool(double seed, double totalBet, double totalBetMultiplier, int prizePoolMultiplier = 1);
    }
}
