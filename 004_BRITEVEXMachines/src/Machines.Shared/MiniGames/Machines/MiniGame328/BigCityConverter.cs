/*
 * Turns a server CommonResponse into a BigCityDto. It copies the counts, selection, icons, level
 * amount, round index and values, derives the total win, and reads the win position from the first
 * zIcons entry.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame328
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Infra;

    using BRITEVEX.Shared.API.Model.GameNRE;

    public class BigCityConverter : ServerConverter<BigCityDto>
    {
        public override BigCityDto Convert(CommonResponse response)
        {
            // When totalWin is above zero, TotalWin is totalWin over jackpot, rounded; otherwise
            // it is amount. Math.Round takes halves to even, so 1550/100 gives 16 but 1250/100
            // gives 12.
            var result = new BigCityDto
                             {
                                 Picks =
                                     response.failsCount,
                                 UserSelection =
                                     response
                                     .userSelection,
                                 Icons =
                                     response.icons,
                                 LevelAmount =
                                     (long)response.levelAmount
                                     ,
                                 RoundIndex =
                                     response
                                     .bonusLevel,
                                 TotalWin =
                                     (long)(response
                                     .totalWin
                                     > 0
                                         ? Math.Round(
                                                 response
                                                     .totalWin
                                                 /
                                                 response
                                                     .jackpot)
                                         : response.amount),
                                 Values =
                                     response.values
                             };


            // Without zIcons, WinPosition is -1. Otherwise OfType drops entries that are not
            // string-keyed dictionaries, and the first one left supplies "position".
            if (response.zIcons != null)
            {
                var zIcons =
                    response.zIcons
                    .OfType<Dictionary<string, object>
                    >()
                    .ToList();
                // Convert.ToInt32 accepts the boxed value whether it came as long, double or a
                // numeric string.
                result.WinPosition = System.Convert.ToInt32(zIcons[0]["position"]);
            }
            else
            {
                result.WinPosition = -1;
            }

            return result;
        }
    }
}
