/*
 * Rebuilds saved bonus progress from a server response. It keeps the even-positioned user choices
 * as selected books, and takes the total win from bonusWinSum.
 */
using System.Linq;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame269
{
  public class RestoreConverter : ServerConverter<RestoreDto>
  {
    public override RestoreDto Convert( CommonResponse response )
    {
      var result = new RestoreDto()
      {
        TaleRoundIndex = -1,
      };

      var clientChoices = response.userChoices;
      if( clientChoices != null && clientChoices.Any() )
      {
        // For example, choices [3, 1, 2] give SelectedBooks [3, 2]; the odd length then sets
        // TaleRoundIndex to 2.
        result.SelectedBooks = clientChoices.Where( ( v, i ) => i % 2 == 0 ).ToList();

        if ( clientChoices.Length % 2 > 0 )
        {
          result.TaleRoundIndex = result.SelectedBooks.Last();
        }

        result.TotalWin = ( long ) response.bonusWinSum;
      }

      return result;
    }
  }
}
