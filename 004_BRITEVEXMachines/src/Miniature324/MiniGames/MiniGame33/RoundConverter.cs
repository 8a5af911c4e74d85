/*
 * Maps one server round response to a RoundDto. Amounts become longs, and the finish type and
 * level pass through byte casts into enums. IsWin holds when the selected icon is above zero, and
 * IsGameOver holds when the bonus state is Closed.
 */
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    public class RoundConverter : ServerConverter<RoundDto>
    {
        public override RoundDto Convert(CommonResponse response)
        {
            var result = new RoundDto();

            result.LevelAmount = (long)response.levelAmount;
            result.TotalWin = (long)response.amount;
            result.SelectedIndex = response.userSelection;
            result.Icons = response.icons.ToArray();
            result.WinType = (WinType)(byte)response.bonusFinishType;
            result.BonusLevel = (LevelType)(byte)response.bonusLevel;
            result.IsWin = result.Icons[result.SelectedIndex] > 0;
            result.IsGameOver = response.GetState() == BonusState.Closed;
            return result;
        }
    }
}
