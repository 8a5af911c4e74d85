/*
 * Result of a bonus spin: the value won and, in a nested type, the multiplier list and a selected
 * index.
 */
namespace BRITEVEX.Shared.API.Bonus
{
    using System.Collections.Generic;

    public class SpinBonusResponse
    {
        public MultipliersBonusInfo multipliersBonusInfo;

        public double bonusValue;

        public class MultipliersBonusInfo
        {
            public List<double> multipliers;

            public int selectedIndex;
        }
    }
}
