/*
 * Holds a chips balance, split into base and additional counts, with bet averages and a jackpot
 * value; Clone copies every field into a new instance.
 */
namespace BRITEVEX.Chips.Api.Model
{
    public class ChipsDtoModel
    {
        public int ChipsAmount;
        public int AdditionalChips;
        public double AverageBet;
        public double AverageTotalBet;
        public double Jackpot;

        /// <summary>
        /// Sums the two counts; for example, 100 base chips plus 25 additional gives 125.
        /// </summary>
        public int TotalNumberOfChips => ChipsAmount + AdditionalChips;

        public ChipsDtoModel Clone()
        {
            var chipsDto = new ChipsDtoModel
            {
                AverageBet = AverageBet,
                AverageTotalBet = AverageTotalBet,
                ChipsAmount = ChipsAmount,
                Jackpot = Jackpot,
                AdditionalChips = AdditionalChips
            };

            return chipsDto;
        }
    }
}
