/*
 * Turns the server's CommonResponse into this mini-game's DTOs. RoundConverter fills a RoundDto
 * from the response's typed fields, while RestoreConverter reads its values out of the
 * additionalValues dictionary by string key.
 */
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame337
{
    public class RoundConverter : ServerConverter<RoundDto>
    {
        /// <summary>
        /// IsWin indexes values with userSelection: with values [0, 5, 0] and userSelection 1,
        /// values[1] is 5, so IsWin is true. IsGameOver is true only when the response state is
        /// BonusState.Closed.
        /// </summary>
        public override RoundDto Convert(CommonResponse response) =>
            new RoundDto
            {
                Icons = response.icons,
                LevelAmount = (long) response.levelAmount,
                TotalWin = (long) response.totalWin,
                UserSelection = response.userSelection,
                Multiplier = response.multiplayer,
                Values = response.values,
                WinType = (WinType)response.bonusFinishType,
                IsWin = response.values[response.userSelection] > 0,
                IsGameOver = response.GetState() == BonusState.Closed
            };
    }

    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        /// <summary>
        /// Each dictionary entry is converted with System.Convert.ToInt32, and array entries are
        /// cast to object[] first. Only these four fields are set; everything else keeps its
        /// default.
        /// </summary>
        public override RestoreDto Convert(CommonResponse response) =>
            new RestoreDto
            {
                SelectedValues = (response.additionalValues["RESTORE_ICONS"] as object[]).Select(System.Convert.ToInt32).ToArray(),
                BreedType = System.Convert.ToInt32(response.additionalValues["NUMBER_OF_ROOM"]),
                Values = (response.additionalValues["ITEM_COLOR"] as object[]).Select(System.Convert.ToInt32).ToArray(),
                Multiplier = System.Convert.ToInt32(response.additionalValues["MULTIPLIER"])
            };
    }
}
