/*
 * Turns a server CommonResponse into a FortuneFilesDto by copying the selection, icons and
 * amounts, then splitting userChoices into solved games and an unpaired pending choice.
 */
using System.Collections.Generic;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Component;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame25
{
    public class FortuneFilesConverter : ServerConverter<FortuneFilesDto>
    {
        public override FortuneFilesDto Convert(CommonResponse response)
        {
            var result = new FortuneFilesDto
            {
                LastSelection = response.userSelection,
                Icons = response.icons,
                TotalWin = (long) response.amount,
                LevelAmount = (long) response.levelAmount
            };
            // SolvedGames is never left null: a missing userChoices gives an empty list, and
            // RoundType then keeps its default value.
            if (response.userChoices == null)
            {
                result.SolvedGames = new List<int>();
            }
            else
            {
                var solved = new List<int>();
                // userChoices is read in pairs, and only the first item of each full pair is kept,
                // so [3,1,2,0,4] gives SolvedGames [3,2].
                for (var i = 0; i < response.userChoices.Length; i += 2)
                {
                    if (i + 1 < response.userChoices.Length)
                    {
                        solved.Add(response.userChoices[i]);
                    }
                    else if (response.userChoices.Length%2 == 0)
                    {
                        result.RoundType = RoundType.Lobby;
                    }
                    else
                    {
                        // Runs when the length is odd and the trailing item has no pair. In the
                        // example above, LastSelection becomes 4, which replaces userSelection,
                        // and RoundType is set to Game.
                        result.RoundType = RoundType.Game;
                        result.LastSelection = response.userChoices[i];
                    }
                }
                result.SolvedGames = solved;
            }
            return result;
        }
    }

    public class FortuneFilesDto : DtoBase
    {
        public int LastSelection;
        public List<int> SolvedGames;
        public RoundType RoundType;
    }
}
