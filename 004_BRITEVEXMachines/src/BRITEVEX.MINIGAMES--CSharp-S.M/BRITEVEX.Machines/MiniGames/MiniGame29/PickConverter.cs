/*
 * Turns the server response for one pick into a PickDto, casting the double amounts to long.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using System;
using System.Runtime.CompilerServices;

namespace BRITEVEX.Machines.MiniGames.MiniGame29
{
    public class PickConverter : ServerConverter<PickDto>
    {
        public override PickDto Convert(CommonResponse response)
        {
            // IsWin tests the raw double before truncation, so a levelAmount of 0.4 gives IsWin
            // true while LevelAmount becomes 0.
            return new PickDto()
            {
                Icons = response.icons,
                Level = response.bonusLevel,
                LevelAmount = (long) response.levelAmount,
                Selection = response.userSelection,
                TotalWin = (long)response.totalWin,
                IsWin = response.levelAmount > 0d
                

            };
        }
    }
}
