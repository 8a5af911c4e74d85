/*
 * Plain data carrier for one slot spin: slot number, total bet and jackpot parameters.
 */
using BRITEVEX.Jackpot.API.Parameters;

namespace BRITEVEX.Shared.Machines.Dto
{
    public class SlotSpinDto
    {
        public int SlotNumber;
        public double TotalBet;
        public ChangeTotalBetParams JackpotParam;
    }
}
