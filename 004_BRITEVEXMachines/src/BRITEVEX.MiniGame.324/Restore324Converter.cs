/*
 * Builds restore data from three sources: icons rescaled by CalculateValues, the saved picks from
 * RESTORE_CHOISES as an array, and each saved RESTORE_ICONS value mapped through
 * RoundConverter.ConvertToWinType into a result.
 */
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame324
{
  public class RestoreConverter : ServerConverter<RestoreDto>
  {
    public override RestoreDto Convert(CommonResponse response)
    {
      var prms = new RestoreDto
      {
        Icons = response.CalculateValues(),
        Values = response.GetAdditionalValues("RESTORE_CHOISES").ToArray(),
        Results = response.GetAdditionalValues("RESTORE_ICONS").Select(RoundConverter.ConvertToWinType).ToArray()
      };
      
      return prms;
    }
  }
}
