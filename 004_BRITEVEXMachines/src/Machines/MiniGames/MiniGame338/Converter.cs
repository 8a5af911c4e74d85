/*
 * Maps the server's common response into the two DTOs. Restore data carries the earlier choices
 * and icons. Pick data carries the multiplier, the values, the total win and the level amount.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame338
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            return new RestoreDto
            {
                Selections = response.userChoices,
                Icons = response.values
            };
        }
    }

    public class PickConverter : ServerConverter<PickDto>
    {
        public override PickDto Convert(CommonResponse response)
        {
            return new PickDto
            {
                Multiplier = response.multiplayer,
                Values = response.values,
                TotalWin = (long)response.totalWin,
                LevelAmount = response.bonusState == "CLOSED" ? response.values[response.userSelection] : response.values[0],
            };
        }
    }
}
