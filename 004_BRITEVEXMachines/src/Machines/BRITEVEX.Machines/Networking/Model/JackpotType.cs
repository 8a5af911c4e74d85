/*
 * Jackpot calculation kinds; as a plain enum only one applies at a time, unlike
 * JackpotFormulaComponent.
 */
namespace BRITEVEX.Machines.Networking.Model
{
    public enum JackpotType
    {
        OnlyJackpot,
        JackpotWithTotalBet,
        JackpotWithAverageTotalBet,
        JackpotWithBetAndFreeSpins,
        JackpotMultiplier,
        WinLineJackpotMultiplier
    }
}
