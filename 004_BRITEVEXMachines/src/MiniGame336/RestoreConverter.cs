/*
 * Turns the server's CommonResponse into the two data objects the mini-game reads, one for restore
 * data and one for the result of a single pick. PickConverter also derives the win type and a
 * per-pick total from the response.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using System.Linq;
using System;

namespace BRITEVEX.Machines.MiniGames.MiniGame336
{
    public class RestoreConverter : ServerConverter<RestoreDto>
	{
        public override RestoreDto Convert(CommonResponse response)
        {
            // Choices is read as an object array from the additional value stored under
            // RESTORE_CHOISES, and each element goes through Convert.ToInt32, so any boxed numeric
            // type becomes an int.
            return new RestoreDto
            {
                Icons = response.icons,
                TotalWin = (long) response.amount,
                Multiplier = response.multiplayer,
                Choices = response.GetAdditionalValue<object[]>("RESTORE_CHOISES").Select(System.Convert.ToInt32).ToArray()
            };
        }
    }

    public class PickConverter : ServerConverter<PickDto>
    {
        public override PickDto Convert(CommonResponse response)
        {
            var levelAmount = (long) response.levelAmount;

            // Stays empty when zIcons is null, which also leaves TotalWin below as the undivided
            // amount.
            var icons = new List<int>();
            if (response.zIcons != null)
            {
                // Entries that are not string-to-object dictionaries are skipped, and each kept
                // entry adds its value key as an int.
                icons = response.zIcons.OfType<Dictionary<string, object>>()
                        .Select(i => System.Convert.ToInt32(i["value"])).ToList();
            }


            // With more than one icon, TotalWin is the amount divided by the multiplier using
            // integer division: an amount of 300 with multiplier 3 and two icons gives 100.
            return new PickDto
            {
                WinType = GetWinType(levelAmount),
                Icons = icons.ToArray(),
                LevelAmount = levelAmount,
                Multiplier = response.multiplayer,
                TotalWin = icons.Count > 1 ? (long)response.amount/ response.multiplayer : (long)response.amount
            };
        }

        /// <summary>
        /// Clamps any positive level amount to 0 before the cast, so 5 becomes (WinType)0, while 0
        /// and negative values are cast unchanged, for example -2 to (WinType)-2.
        /// </summary>
        public static WinType GetWinType(long levelAmount)
        {
            if (levelAmount > 0)
                levelAmount = 0;

            return (WinType) levelAmount;
        }
    }

    public class RestoreDto : NewMinigameEngine.Core.DtoBase
    {
        public int Multiplier;
        public int[] Choices;
    }

    public class PickDto : NewMinigameEngine.Core.DtoBase
    {
        public WinType WinType;
        public int Multiplier;
	}

}
