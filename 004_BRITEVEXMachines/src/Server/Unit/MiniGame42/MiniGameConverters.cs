/*
 * Turns server responses into the small DTOs this mini game uses. One converter builds the restore
 * state: the round reached and the bonus total. The other builds a single pick's result: its
 * total, icons and win flag.
 */
using System;
using NewMinigameEngine.Core;
using NewMinigameEngine.Selections;
using SYDENOR.Common.Extensions;
using SYDENOR.Common.Utils.Serialization;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.MiniGames.MiniGame42.Cards;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame42
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            // RoundId is the number of saved levels, so two saved levels restore to RoundId 2.
            return new RestoreDto {RoundId = response.savedDataByLevels.Length, TotalWin = (int)response.bonusWinSum};
        }
    }

    public class RoundConverter : ServerConverter<ItemDto>
    {
        public override ItemDto Convert(CommonResponse response)
        {
            // IsWin is true only when levelAmount is above zero. TotalWin comes from amount, not
            // levelAmount.
            return new ItemDto {TotalWin = (int)response.amount, Icons = response.icons, IsWin = response.levelAmount > 0};
        }
    }

    public class RestoreDto : DtoBase
    {
        public int RoundId;
    }

    public class ItemDto : DtoBase
    {
        public bool IsWin;
    }
}
