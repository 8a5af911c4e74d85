/*
 * Turns one pick response into a round result, and once the bonus state is CLOSED, also into the
 * result of every icon.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    public class RoundConverter : ServerConverter<RoundDto>
    {
        public override RoundDto Convert(CommonResponse response)
        {
            var result = new RoundDto();
            result.TotalWin = (int)response.amount;
            // additionalIcons[0] is the win flag and levelAmount is the value.
            result.RoundResult = Helper.GetResult(response.additionalIcons[0], response.levelAmount);
            // The match is exact and case-sensitive. On close, the final result is forced to Win
            // and additionalIcons needs at least as many entries as icons; otherwise AllResults
            // stays null.
            if (response.bonusState == "CLOSED")
            {
                result.RoundResult.WinType = WinType.Win;
                result.AllResults = new Result[response.icons.Length];
                for (var i = 0; i < response.icons.Length; i++)
                {
                    result.AllResults[i] = Helper.GetResult(response.additionalIcons[i], response.icons[i]);
                }
            }
            result.Icons = response.icons;
            return result;
        }
    }
}
