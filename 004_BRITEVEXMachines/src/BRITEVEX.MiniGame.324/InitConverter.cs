/*
 * Builds the start data, whose icons are the response values rescaled by CalculateValues against
 * the jackpot and total bet.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame324
{
  public class InitConverter : ServerConverter<InitDto>
  {
    public override InitDto Convert(CommonResponse response)
    {
      var prms = new InitDto
      {
        Icons = response.CalculateValues()
      };

      return prms;
    }
  }
}
