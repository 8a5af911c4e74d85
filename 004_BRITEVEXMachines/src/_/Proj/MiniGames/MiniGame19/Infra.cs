/*
 * Turns a server CommonResponse into MiniGame19 DTOs. PickConverter copies the fields of a single
 * pick, while RestoreConverter rebuilds resumed state from the saved per-level data and the list
 * of user choices, recreating the last pick as a PickDto.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using System.Linq;

namespace BRITEVEX.Machines.MiniGames.MiniGame19 {
    public class RestoreConverter : ServerConverter<RestoreDto> {
        public override RestoreDto Convert(CommonResponse response)
        {
            // Last() throws on an empty sequence, so a restore needs at least one saved level and
            // one choice; the last choice indexes the last level, so choice 2 reads the entry at
            // index 2.
            var lastPickRoundLevels = response.savedDataByLevels.Last();
            var lastPick = response.userChoices.Last();
            var lastPickAmount = lastPickRoundLevels[lastPick];
            var totalWin = (long)response.amount;

            // CurrentLevel counts the choices made, so three choices give level 3; the restored
            // last pick is always marked as a win.
            return new RestoreDto() {
                TotalWin = totalWin,
                CurrentLevel = response.userChoices.Length,
                LastPick = new PickDto() {
                    Icons = lastPickRoundLevels,
                    IsWin = true,
                    LevelAmount = lastPickAmount,
                    Selection = lastPick,
                    TotalWin = totalWin
                }
            };
        }
    }

    public class PickConverter : ServerConverter<PickDto> {
        public override PickDto Convert(CommonResponse response)
        {
            // IsWin comes from levelAmount > 0, so a zero amount reads as a loss.
            return new PickDto() {
                Icons = response.icons,
                IsWin = response.levelAmount > 0,
                LevelAmount = (long)response.levelAmount,
                Selection = response.userSelection,
                TotalWin = (long)response.amount
            };
        }
    }

    public class RestoreDto : DtoBase {
        public int CurrentLevel;
        public PickDto LastPick;
    }

    public class PickDto : DtoBase {
        public bool IsWin;
        public int Selection;
    }
}
