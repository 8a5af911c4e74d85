/*
 * Maps a server CommonResponse onto a MiniGame255Dto for the bonus round, casting the level and
 * total amounts to long.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Common.Popups;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame255
{
    public class MiniGame255Converter : ServerConverter<MiniGame255Dto>
    {
        public override MiniGame255Dto Convert(CommonResponse response)
        {
            // IsFinished is true only when the state is Closed; WinType is the same
            // bonusFinishType number cast to the enum, so it always matches BonusFinishType.
            var dto = new MiniGame255Dto
            {
                Icons = response.icons,
                UserSelection = response.userSelection,
                LevelAmount = (long)response.levelAmount,
                TotalWin = (long)response.amount,
                IsFinished = response.GetState() == BonusState.Closed,
                BonusFinishType = response.bonusFinishType,
                CurrentRound = response.bonusLevel,
                WinType = (Common.Popups.WinType)response.bonusFinishType

            };

            return dto;
        }
    }
}
