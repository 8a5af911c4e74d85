/*
 * Builds a RestoreDto from a server response so minigame 14 can resume. It copies the selection,
 * amount, level amount and icons, and takes currentRound from bonusLevel. isFinished and
 * bonusFinishType keep their defaults.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame14NewEngine
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            return new RestoreDto
            {
                user_selection = response.userSelection,
                amount = response.amount,
                TotalWin = (long)response.amount,
                LevelAmount = (long)response.levelAmount,
                Icons = response.icons,
                currentRound = response.bonusLevel
            };
        }
    }
}
