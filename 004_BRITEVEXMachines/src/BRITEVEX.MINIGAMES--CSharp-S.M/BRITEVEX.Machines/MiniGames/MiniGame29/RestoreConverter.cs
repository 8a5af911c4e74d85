/*
 * Rebuilds the pick history from a restore response as one PickDto per saved level. Each level's
 * icon row is paired with the choice the user made at that level, and the response's total amount
 * is copied onto every entry.
 */
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace BRITEVEX.Machines.MiniGames.MiniGame29
{
    public class RestoreConverter :ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            var IconsList = new List<PickDto>();
            // Levels are numbered from 1, so the level whose number is counter reads its choice at
            // index counter - 1.
            var counter = 1;
            // userChoices must have at least as many entries as savedDataByLevels, or the lookup
            // below goes out of range.
            var filledPick = response.userChoices;
            foreach (var restoredPick in response.savedDataByLevels)
            {
                // LevelAmount is the icon value at the chosen index: if userChoices[1] is 3, level
                // 2 gets savedDataByLevels[1][3]. IsWin is set true for every restored level.
                IconsList.Add(
                    new PickDto()
                    {

                        Icons = restoredPick,
                        Level = counter,
                        LevelAmount = restoredPick[filledPick[counter - 1]],
                        Selection = filledPick[counter - 1],
                        TotalWin = (long) response.amount,
                        IsWin = true
                    });
                counter++;
            }

            return new RestoreDto()
            {
                History = IconsList.ToArray()
            };
        }
    }
}
