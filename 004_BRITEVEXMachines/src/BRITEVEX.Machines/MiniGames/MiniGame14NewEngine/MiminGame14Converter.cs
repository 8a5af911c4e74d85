/*
 * Turns a server CommonResponse into a MiniGame14Dto by copying the selection, amounts, finish
 * type and icons.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame14NewEngine
{
    public class MiniGame14Converter : ServerConverter<MiniGame14Dto>
    {
        public override MiniGame14Dto Convert(CommonResponse response)
        {
            return new MiniGame14Dto
            {
                user_selection = response.userSelection,
                amount = response.amount,
                bonusFinishType = response.bonusFinishType,
                isFinished = response.bonusState == "CLOSED",
                TotalWin = (long)response.amount,
                LevelAmount = (long)response.levelAmount,
                Icons = response.icons
            };
        }
    }
}
