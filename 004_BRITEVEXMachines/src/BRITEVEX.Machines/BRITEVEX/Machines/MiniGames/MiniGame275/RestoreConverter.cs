/*
 * Rebuilds bonus state from the server's step history. The first step always sets the starting
 * pick count from the icon the user chose. A single step restores the Selector round with its
 * icons and choice. Each further step counts as one Picker pick.
 */
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame275
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            var dto = new RestoreDto();
            // History must hold at least one step; an empty array throws here.
            var bonusResult = response.bonus_step_history[0];
            dto.Picks = bonusResult.icons[bonusResult.userSelection];
            if (response.bonus_step_history.Length == 1)
            {
                dto.RoundType = RoundType.Selector;
                dto.Icons = bonusResult.icons;
                dto.LastSelection = bonusResult.userSelection;
                dto.TotalWin = 0;
            }
            else
            {
                dto.RoundType = RoundType.Picker;
                var selectorResults = response.bonus_step_history.Skip(1).ToList();
                // The last picker step's amount is taken as the running total win.
                dto.TotalWin = (long)selectorResults.Last().amount;
                dto.Icons = new int[selectorResults.Count];
                dto.UserSelections = new int[selectorResults.Count];
                for (var i = 0; i < selectorResults.Count; i++)
                {
                    // Each picker step spends one pick: starting from 4 picks with two steps, 2
                    // remain.
                    dto.Picks--;
                    dto.Icons[i] = selectorResults[i].icons[0];
                    dto.UserSelections[i] = selectorResults[i].userSelection;
                }
            }
            return dto;
        }
    }
}
