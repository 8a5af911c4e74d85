/*
 * Rebuilds restore state from the server's bonus step history, with one list entry per step in
 * history order. A null or empty history yields a RestoreDto with nothing filled in.
 */
#region

using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

#endregion

namespace BRITEVEX.Machines.MiniGames.MiniGame274
{
  public class RestoreConverter : ServerConverter<RestoreDto>
  {
    public override RestoreDto Convert(CommonResponse response)
    {
      var dto = new RestoreDto();
      var history = response.bonus_step_history;
      if (history != null && history.Any())
      {
        dto.Icons = history.Select(h => (int)h.levelAmount).ToArray();
        // Reads each step's first zIcons entry, so every step needs at least one.
        dto.SelectedTypes = history.Select(h => (PetTypes)System.Convert.ToInt32(h.zIcons.First())).ToList();
        dto.SelectedIndexes = history.Select(h => h.userSelection).ToList();
        // Taken from the last step only, as the running total.
        dto.TotalWin = (long)history.Last().amount;
      }

      return dto;
    }
  }
}
