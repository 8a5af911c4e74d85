/*
 * Turns the shared CommonResponse from the server into the typed DTOs of the London and Wendy
 * bonus games, with one ServerConverter<T> subclass per response kind. Four of the six converters
 * replace null arrays with empty ones. The Wendy converters also derive a WendyGameState from
 * lives and icons.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    public class LondonStartConverter : ServerConverter<LondonStartDto>
    {
        public override LondonStartDto Convert(CommonResponse response)
        {
            return new LondonStartDto
            {
                BigBenValues = response.values
            };
        }
    }

    public class StarConverter : ServerConverter<StarDto>
    {
        public override StarDto Convert(CommonResponse response)
        {
            var dto = new StarDto
            {
                SelectedIndex = response.userSelection,
                BigBenIndex = (int) response.levelAmount,
                Icons = response.icons,
                Finished = response.icons != null && (response.icons.Length > 1)
            };

            if (dto.Finished)
            {
                // A totalWin whose int cast is 0 sets WinFreeSpins; any other value, and every
                // unfinished response, leave it false.
                dto.WinFreeSpins = ((int) response.totalWin) == 0;
            }

            return dto;
        }
    }

    public class LondonRestoreConverter : ServerConverter<LondonRestoreDto>
    {
        public override LondonRestoreDto Convert(CommonResponse response)
        {
            // BigBenValues is assigned as is, possibly null, while missing choices and icons
            // become empty arrays.
            var dto = new LondonRestoreDto()
            {
                BigBenValues = response.values,
                SelectedIndexes = response.userChoices ?? new int[0],
                Icons = response.icons ?? new int[0]
            };
            return dto;
        }
    }

    public class WendyConverter : ServerConverter<WendyDto>
    {
        public override WendyDto Convert(CommonResponse response)
        {
            var dto = new WendyDto
            {
                TotalWin = (long) response.amount,
                SelectedIndex = response.userSelection,
                LevelAmount = (long) response.levelAmount,
                State = WendyGameState.Continue,
                Icons = response.icons ?? new int[0],
                Values = response.values ?? new int[0]
            };
            // With a single value that entry is the win type whatever the selection; otherwise the
            // value at userSelection is used, e.g. values [3,5,7] and selection 1 give 5. An empty
            // array makes the index throw.
            dto.WinType = (WinTypes) (dto.Values.Length == 1 ? dto.Values[0] : dto.Values[response.userSelection]);

            // HookLifes comes from index 0 and PeterLifes from index 1; with fewer than two icons
            // both stay 0.
            if (response.additionalIcons != null && response.additionalIcons.Length > 1)
            {
                dto.HookLifes = System.Convert.ToInt32(response.additionalIcons[0]);
                dto.PeterLifes = System.Convert.ToInt32(response.additionalIcons[1]);
            }

            // PeterLifes is checked first, so when both are 0, including when no lives were sent,
            // the state is WendyLose; HookLifes 0 with PeterLifes 2 gives WendyWin.
            if (dto.Values.Length > 1)
            {
                if (dto.PeterLifes == 0)
                {
                    dto.State = WendyGameState.WendyLose;
                }
                else if (dto.HookLifes == 0)
                {
                    dto.State = WendyGameState.WendyWin;
                }
            }

            return dto;
        }
    }

    public class WinConverter : ServerConverter<WinDto>
    {
        public override WinDto Convert(CommonResponse response)
        {
            var dto = new WinDto
            {
                TotalWin = (long) response.amount,
                SelectedIndex = response.userSelection,
                Icons = response.icons ?? new int[0],
                LevelAmount = (long) response.levelAmount
            };

            // The selected icon decides: NoAnything continues, any other icon finishes the game;
            // SelectedIndex must lie inside Icons or the lookup throws.
            dto.State = dto.Icons[dto.SelectedIndex] == (int)WinTypes.NoAnything ? WendyGameState.Continue : WendyGameState.GameFinished;

            return dto;
        }
    }

    public class WendyRestoreConverter : ServerConverter<WendyRestoreDto>
    {
        public override WendyRestoreDto Convert(CommonResponse response)
        {
            var dto = new WendyRestoreDto()
            {
                TotalWin = (long) response.amount,
                CurrentRoundIndex = response.bonusLevel,
            };

            // For rounds other than 0, lives and restore arrays keep their defaults of 0 and null.
            if (dto.CurrentRoundIndex == 0)
            {
                // FAILS feeds PeterLifes and KEYS_COUNTER feeds HookLifes, each defaulting to 3
                // when its key is absent.
                dto.PeterLifes = response.additionalValues.ContainsKey("FAILS")
                    ? System.Convert.ToInt32(response.additionalValues["FAILS"])
                    : 3;
                dto.HookLifes = response.additionalValues.ContainsKey("KEYS_COUNTER")
                    ? System.Convert.ToInt32(response.additionalValues["KEYS_COUNTER"])
                    : 3;
                dto.SelectedIndexes = (response.GetAdditionalValues("RESTORE_CHOISES") ?? new List<int>(0)).ToArray();
                dto.SelectedValues = (response.GetAdditionalValues("RESTORE_ICONS") ?? new List<int>(0)).ToArray();
                dto.Icons = (response.GetAdditionalValues("RESTORE_KEYPOSITION") ?? new List<int>(0)).ToArray();
            }

           return dto;
        }
    }


}
