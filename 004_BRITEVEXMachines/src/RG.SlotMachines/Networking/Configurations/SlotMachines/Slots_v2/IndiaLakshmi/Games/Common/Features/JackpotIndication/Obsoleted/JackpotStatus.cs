/*
 * One jackpot's values for a spin: the pool before it, the pool reached during it, the pool after
 * it, the multiplier applied to the total bet, and whether the jackpot was won.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication.Obsoleted
{
    public struct JackpotStatus
    {
        public readonly double OldPrizePool;

        public readonly double PrizePool;

        public readonly double FinalPrizePool;

        public readonly double Multiplier;

        public readonly bool HasWin;

        public JackpotStatus(double oldPrizePool, double prizePool, double finalPrizePool, double multiplier, bool hasWin)
        {
            OldPrizePool = oldPrizePool;
            PrizePool = prizePool;
            FinalPrizePool = finalPrizePool;
            Multiplier = multiplier;
            HasWin = hasWin;
        }
    }
}
