/*
 * Builds a TaleDto from a server response, narrowing amount and levelAmount to int and copying the
 * icons and the user's selection.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame269
{
  public class TaleConverter : ServerConverter<TaleDto>
  {
    public override TaleDto Convert( CommonResponse response )
    {
      return new TaleDto()
      {
        TotalWin = ( int ) response.amount,
        LevelAmount = ( int ) response.levelAmount,
        Icons = response.icons,
        SelectedIndex = response.userSelection,
      };
    }
  }
}
