/*
 * Turns a server response into a RestoreDto for resuming the bonus. The round index is the number
 * of saved levels minus one, or -1 when none were saved. Only for an index of 0 or more are the
 * total win, the last level's icons, the last choice and that choice's icon value filled in.
 */
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame26
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            // For example, three saved levels give a round index of 2, and a null array gives -1.
            var data = new RestoreDto
            {
                RestoredRoundIndex = response.savedDataByLevels != null
                    ? (response.savedDataByLevels.Length - 1) : -1,
            };

            if (data.RestoredRoundIndex >= 0)
            {
                data.TotalWin = (long)response.bonusWinSum;                  // BonusWinSum
                data.Icons = response.savedDataByLevels.Last();          // AllIcons
                // Last() needs at least one choice, because it throws on an empty sequence.
                data.SelectedIndex = response.userChoices.Last();        // AllChoices
                // The level amount is the icon value at the chosen position in the last saved
                // level.
                data.LevelAmount = data.Icons[data.SelectedIndex];
            }

            return data;
        }
    }
}
