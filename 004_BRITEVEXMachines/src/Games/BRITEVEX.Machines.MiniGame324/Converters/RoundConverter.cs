/*
 * Builds a RoundDto from a server CommonResponse. levelAmount, cast to int, sets the win type, and
 * a non-null icons array marks the round finished. Multiplier rounds also take the multiplier and
 * computed icon values.
 */
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame324
{
    public class RoundConverter : ServerConverter<RoundDto>
    {
        /// <summary>
        /// Covnert value to type of win
        /// </summary>
        /// <param name="result">Result as integer</param>
        /// <returns>Win type</returns>
        internal static WinType ConvertToWinType(int result) => result > 0 ? (WinType) result : WinType.Multiplier;

        public override RoundDto Convert(CommonResponse response)
        {
            var winType = ConvertToWinType((int) response.levelAmount);
            var finished = response.icons != null;
            var data = new RoundDto
                       {
                           WinType = winType,
                           Finished = finished
                       };
            if (data.WinType == WinType.Multiplier)
            {
                data.Multiplier = response.multiplayer;
                data.Icons = Helper.CalculateValues(response);
            }
            // Unfinished rounds return here, so Results stays null and AllPrizesWon stays false.
            if (!data.Finished)
                return data;
            // A bonusFinishType of 2 or more counts as all prizes won; 0 or 1 does not.
            data.AllPrizesWon = response.bonusFinishType > 1;
            data.Results = response.icons.Select(ConvertToWinType).ToArray();
            return data;
        }
    }
}
