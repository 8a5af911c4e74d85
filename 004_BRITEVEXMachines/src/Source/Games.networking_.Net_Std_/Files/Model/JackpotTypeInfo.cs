/*
 * Associates a jackpot id and type with the formula components that type uses. The components are
 * looked up once at construction from a fixed static table, and each table value combines several
 * components with bitwise OR.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Networking.Model
{
    public class JackpotTypeInfo
    {
        /// <summary>
        /// For example, JackpotWithTotalBet combines PrizePool, TotalBet and Multiplier, while
        /// WinLineJackpotMultiplier uses Multiplier alone.
        /// </summary>
        private static readonly IDictionary<JackpotType, JackpotFormulaComponent> Mapping = new Dictionary<JackpotType, JackpotFormulaComponent>
        {
            {JackpotType.OnlyJackpot, JackpotFormulaComponent.PrizePool},
            {JackpotType.JackpotWithTotalBet, JackpotFormulaComponent.PrizePool | JackpotFormulaComponent.TotalBet | JackpotFormulaComponent.Multiplier},
            {JackpotType.JackpotWithAverageTotalBet, JackpotFormulaComponent.PrizePool | JackpotFormulaComponent.Multiplier | JackpotFormulaComponent.AverageTotalBet},
            {JackpotType.JackpotWithBetAndFreeSpins, JackpotFormulaComponent.Multiplier | JackpotFormulaComponent.FreeSpinCount | JackpotFormulaComponent.Bet},
            {JackpotType.JackpotMultiplier, JackpotFormulaComponent.TotalBet | JackpotFormulaComponent.Multiplier},
            {JackpotType.WinLineJackpotMultiplier, JackpotFormulaComponent.Multiplier }
        };

        public JackpotTypeInfo(int id, JackpotType type)
        {
            this.Id = id;
            this.Type = type;
            // The dictionary indexer throws KeyNotFoundException for a JackpotType missing from
            // the table, so each new type needs an entry here before it can be constructed.
            this.FormulaComponent = Mapping[type];
        }

        public int Id { get; }

        public JackpotType Type { get; }

        public JackpotFormulaComponent FormulaComponent { get; private set; }
    }
}
