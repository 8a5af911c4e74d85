/*
 * Turns a server CommonResponse into the DTOs the round reads: BoxConverter builds a BoxDto for
 * each opened box, and RestoreConverter builds a RestoreDto for resuming a session. A box counts
 * as finished once the response carries more than one icon. Only then are the icons and the queue
 * of character indexes copied over. The box type is worked out from the length of values, and the
 * picks left on restore are worked out from the signs of the icons.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Machines.MiniGames.MiniGame32.Rounds;
namespace BRITEVEX.Machines.MiniGames.MiniGame321
{
    public class BoxConverter : ServerConverter<BoxDto>
    {
        public override BoxDto Convert(CommonResponse response)
        {
            var dto = new BoxDto
            {
                SelectedIndex = response.userSelection,

                LevelAmount = (long) response.levelAmount,
                TotalWin = (long) response.amount,

                Finished = response.icons != null && response.icons.Length > 1,
                BoxType = BoxTypes.WinPoints
            };

            if (dto.Finished)
            {
                // A negative levelAmount marks a big win; for example, levelAmount -5 gives
                // LevelAmount -5 and sets IsBigWin to true.
                dto.IsBigWin = dto.LevelAmount < 0;

                dto.Icons = response.icons;
                dto.CharacterIndexes = new Queue<int>(response.values);
            }

            // This runs for any unfinished box and for a finished big win, which is the same as
            // !Finished || IsBigWin. A values array of exactly one element turns the WinPoints
            // default into BoxTypes value 1; any other length gives value 0.
            if (!dto.Finished || (dto.Finished && dto.IsBigWin))
            {
                dto.BoxType = (BoxTypes)(response.values != null && response.values.Length == 1 ? 1 : 0);
                // CharacterIndex keeps -1 unless the box is WinPicks, and in that case it takes
                // the single value.
                dto.CharacterIndex = dto.BoxType == BoxTypes.WinPicks ? response.values[0] : -1;
            }

            return dto;
        }
    }

    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            var dto = new RestoreDto
            {
                TotalWin = (long) response.bonusWinSum,
                SelectedIndexes = response.userChoices ?? new int[0],
                SelectedValues = response.icons ?? new int[0],
                CharacterIndexes = new Queue<int>(response.values ?? new int[0])
            };

            // Picks start at 3, lose one for each selected value and gain the size of each
            // negative value. For example, icons {7, -2} give 3 - 2 + 2 = 3, and no icons give 3.
            dto.Picks = 3 - dto.SelectedValues.Length + System.Math.Abs(dto.SelectedValues.Where(i => i < 0).Sum());

            return dto;
        }
    }

    public class BoxDto : DtoBase
    {
        public int SelectedIndex;

        public bool Finished;
        public bool IsBigWin;

        public BoxTypes BoxType;
        public int CharacterIndex;

        public Queue<int> CharacterIndexes;
    }

    public class RestoreDto : DtoBase
    {
        public int Picks;
        public int[] SelectedIndexes;
        public int[] SelectedValues;

        public Queue<int> CharacterIndexes;
    }
}
