/*
 * Converts a round response into a RoundDto. It copies the multiplier and builds one PlayerResult
 * per lane from icons, using additionalIcons as the table of amounts.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame37
{
    public class RoundConverter : ServerConverter<RoundDto>
    {
        public override RoundDto Convert(CommonResponse response)
        {
            var levelData = new RoundDto();
            var bonusAmounts = response.additionalIcons.Select(System.Convert.ToInt32).ToArray();
            levelData.Multiplier = response.multiplayer;
            levelData.Results = new PlayerResult[response.icons.Length];
            for (var i = 0; i < response.icons.Length; ++i)
            {
                // icons[i] is the player on lane i and also the index into bonusAmounts. For
                // example, icons [2,0] with amounts [5,7,9] give (0,2,9) and (1,0,5).
                levelData.Results[i] = new PlayerResult(i, response.icons[i], bonusAmounts[response.icons[i]]);
            }

            return levelData;
        }
    }
}
