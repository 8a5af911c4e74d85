/*
 * Turns a server CommonResponse into the three MiniGame299 DTOs: the starting wave values, one
 * wave-rider move, and restored progress. Each converter builds a new DTO from response fields.
 * RestoreConverter reads icons as step counts and values as per-wave amounts, which it indexes by
 * running position.
 */
using System;
using System.Linq;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame299
{
    public class InitGameConverter : ServerConverter<InitGameDto>
    {
        public override InitGameDto Convert(CommonResponse response)
        {
            // A null values array gives an empty WaveValues rather than null.
            return new InitGameDto { WaveValues = (response.values ?? Enumerable.Empty<int>()).ToArray() };
        }
    }

    public class WaveRiderConverter : ServerConverter<WaveRiderDto>
    {
        public override WaveRiderDto Convert(CommonResponse response)
        {
            // LevelAmount is inherited from DtoBase and is taken from the first icon.
            return new WaveRiderDto
            {
                LevelAmount = response.icons.First(),
                DiceValue = (int)response.levelAmount,
                WaveIndex = response.userSelection
            };
        }
    }

    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            // The icons add up to the position reached, minus one for a zero-based index. With
            // null icons the sum is 0 and the index is -1, so PicksLeft keeps its default 0.
            var restoreDto = new RestoreDto { StartWaveIndex = (response.icons ?? Enumerable.Empty<int>()).Sum() - 1 };
            if (restoreDto.StartWaveIndex >= 0)
                restoreDto.PicksLeft =
                    response.icons.Any() ? response.icons.Select((v, i) => response.values[response.icons.Take(i + 1).Sum() - 1] <= 0 ? 0 : 1).Sum() : 0;
            return restoreDto;
        }
    }

    public class InitGameDto : DtoBase
    {
        public int[] WaveValues;
    }

    public class WaveRiderDto : DtoBase
    {
        public int DiceValue;
        public int WaveIndex;
    }

    public class RestoreDto : DtoBase
    {
        public int StartWaveIndex;
        public int PicksLeft;
    }
}
