/*
 * Maps a selector response to a HorseSelectorDto, copying icons, level amount and total win, then
 * special-casing the first round.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame275
{
    public class HorseSelectorConverter:ServerConverter<HorseSelectorDto>
    {
        public override HorseSelectorDto Convert(CommonResponse response)
        {
            var dto = new HorseSelectorDto
            {
                Icons = response.icons,
                LevelAmount = (long)response.levelAmount,
                TotalWin = (long)response.amount
            };
            // Five icons marks the first round: picks come from the chosen icon's value and total
            // win is zeroed; otherwise Picks stays 0.
            if (response.icons.Length == 5)
            {
                dto.Picks = response.icons[response.userSelection];
                dto.TotalWin = 0;
            }
            dto.LastSelection = response.userSelection;
            return dto;
        }
    }
}
