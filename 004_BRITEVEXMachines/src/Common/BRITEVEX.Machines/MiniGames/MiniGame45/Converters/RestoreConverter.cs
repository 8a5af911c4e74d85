/*
 * Rebuilds an interrupted bonus from one response: the pick count, the intro choice and, if rounds
 * were played, each round's result. Played rounds arrive as flat pairs in additionalIcons, are
 * decoded through Helper.GetResult, and take the player's choices from userChoices.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            var result = new RestoreDto();
            result.Icons = response.values;
            result.Picks = System.Convert.ToInt32(response.GetAdditionalValue<object>(@"NUMBER_OF_ROOM"));
            // Array.IndexOf gives -1 when the pick count is not among values.
            result.IntroSelection = Array.IndexOf(response.values, result.Picks);
            if (response.additionalIcons != null && response.additionalIcons.Length > 0)
            {
                // Two entries per round, so an odd trailing entry is dropped by integer division.
                var roundCount = response.additionalIcons.Length/2;
                // Each played round spends one pick, and rounds that award picks add them back
                // below. Example: 5 picks with pairs [100,1][2,0] gives 5-2=3, a win of 100, then
                // 3+2=5 picks.
                result.Picks -= roundCount;
                // icons[2i] is a round's value and icons[2i+1] is its win flag.
                var icons = response.additionalIcons.Select(System.Convert.ToInt32).ToArray();
                result.RestoredResults = new Result[roundCount];
                for (int i = 0; i < roundCount; i++)
                {
                    result.RestoredResults[i] = Helper.GetResult(icons[i*2 + 1], icons[i*2]);
                    // userChoices needs at least roundCount entries.
                    result.RestoredResults[i].Selection = response.userChoices[i];
                    if (result.RestoredResults[i].WinType == WinType.Win)
                    {
                        result.TotalWin += result.RestoredResults[i].Value;
                    }
                    else
                    {
                        result.Picks += result.RestoredResults[i].Value;
                    }
                }
            }
            else
            {
                // With no played rounds the array is empty rather than null.
                result.RestoredResults = new Result[0];
                result.ShowPreviousRound = true;
            }
            return result;
        }
    }
}
