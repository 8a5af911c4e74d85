/*
 * Restores free-spin star state: each star is typed by the sign of its value, and the free-spin
 * total and remaining picks come from the response.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using System;
using System.Runtime.CompilerServices;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class FreeSpinGameRestoreDto : DtoBase
    {
        public int[] Values;
        public StarType[] Types;
        public int Picks;
        public int FreeSpins;
    }

    public class RestoreFreeSpinGameConverter : ServerConverter<FreeSpinGameRestoreDto>
    {
        public override FreeSpinGameRestoreDto Convert(CommonResponse response)
        {
            var result = new FreeSpinGameRestoreDto();
            result.Types = new StarType[response.icons.Length];
            result.Icons = response.icons;
            // The loop runs over icons but reads values, so values must be at least as long. A
            // positive value gives FreeSpins, anything else gives Picks.
            for (int i = 0; i < response.icons.Length; i++)
            {
                if (response.values[i] > 0)
                    result.Types[i] = StarType.FreeSpins;
                else
                    result.Types[i] = StarType.Picks;
            }
            result.Values = response.values;
            result.FreeSpins = (int) response.amount;
            // Remaining picks are the maximum minus the level reached: max 5 at level 2 leaves 3.
            result.Picks = response.bonusMaxLevel - response.bonusLevel;
            return result;
        }
    }
}
