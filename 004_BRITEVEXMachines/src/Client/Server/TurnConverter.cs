using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame26
{
    public class TurnConverter : ServerConverter<TurnDto>
    {
        public override TurnDto Convert(CommonResponse response)
        {
            var data = new TurnDto
            {
                TotalWin = (int)response.amount,             // new total win

                LevelAmount = (int)response.levelAmount,     // new round win 

                Icons = response.icons,                      // all icons array

                SelectedIndex = response.userSelection       // location of the selected icon
            };

            return data;
        }
    }
}
