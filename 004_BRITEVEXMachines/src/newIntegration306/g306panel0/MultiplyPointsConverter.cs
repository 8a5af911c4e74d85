/*
 * Copies the win amount and icons from a multiply-points response into a GlobeDto, and leaves
 * LevelAmount at its default.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample
{
    public class MultiplyPointsConverter : ServerConverter<GlobeDto>
    {
        #region Overrides of ServerConverter<GlobeDto>

        public override GlobeDto Convert(CommonResponse response)
        {
            var result = new GlobeDto
                {
                    TotalWin = (int) response.amount,
                    Icons = response.icons
                };
            return result;
        }

        #endregion
    }
}
