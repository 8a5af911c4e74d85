/*
 * Rebuilds bonus-game state from a restore response. It copies the goals, total win and pick
 * limit, then fills parallel arrays of choices, prizes and coin types from additionalValues while
 * counting picks.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using System;
using System.Runtime.CompilerServices;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    /// <summary>
    /// Parallel arrays: index i of SelectedItems, SelectedItemTypes and Prizes all describe the
    /// same past pick.
    /// </summary>
    public class BonusGameRestoreDto : DtoBase
    {
        public int[] Goals;
        public int[] SelectedItems;
        public BonusGameCoinType[] SelectedItemTypes;
        public int[] Prizes;
        public int TotalPickCount;
        public int DollarPickCount;
        public int MaxPickCount;
    }

    public class RestoreBonusGameConverter : ServerConverter<BonusGameRestoreDto>
    {
        public override BonusGameRestoreDto Convert(CommonResponse response)
        {
            var result = new BonusGameRestoreDto();
            result.Goals = response.values;
            result.TotalWin = (long)response.amount;
            result.MaxPickCount = response.bonusMaxLevel;
            // When additionalValues is null or empty, the three arrays stay null and both counts
            // stay 0, so consumers must handle that case.
            if (response.additionalValues != null && response.additionalValues.Count > 0)
            {
                // Both entries must hold boxed longs. Unboxing straight to int would throw, so
                // each element is unboxed to long first and then narrowed.
                var choises = (object[])response.additionalValues["RESTORE_CHOISES"];
                var icons = (object[])response.additionalValues["RESTORE_ICONS"];

                // The length comes from the choices, so icons must have at least as many entries.
                var length = choises.Length;
                result.SelectedItems = new int[length];
                result.SelectedItemTypes = new BonusGameCoinType[length];
                result.Prizes = new int[length];

                for (int i = 0; i < length; i++)
                {
                    result.SelectedItems[i] = (int)((long)choises[i]);
                    result.Prizes[i] = (int)((long)icons[i]);
                    // A positive prize counts as a Dollar coin and zero or below as a Multiplier:
                    // prizes 50, 0, 20 give DollarPickCount 2 and TotalPickCount 3.
                    result.SelectedItemTypes[i] = (int)((long)icons[i]) > 0 ? BonusGameCoinType.Dollar : BonusGameCoinType.Multiplier;
                    if (result.SelectedItemTypes[i] == BonusGameCoinType.Dollar)
                        result.DollarPickCount += 1;
                    result.TotalPickCount += 1;
                }
            }
            return result;
        }
    }
}
