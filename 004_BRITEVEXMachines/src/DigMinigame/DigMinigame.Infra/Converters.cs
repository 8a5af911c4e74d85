/*
 * Turns a server CommonResponse into dig minigame data: DigConverter maps a single round's fields
 * directly, while RestoreConverter rebuilds each saved round and keys it by its line level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame36
{
    public class DigConverter : ServerConverter<DigDto>
    {
        public override DigDto Convert( CommonResponse response )
        {
            return new DigDto
            {
                LevelAmount = (long)response.levelAmount,
                TotalWin = (long)response.amount,
                SelectedIndex = response.userSelection,
                Icons = response.icons.ToArray(),
                Wintype = (WinType)response.bonusFinishType,
                BonusLevel = (LineType)response.bonusLevel,

            };
        }
    }

    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert( CommonResponse response )
        {
            var restoreDto = new RestoreDto
            {
                RestoredRounds = new Dictionary<LineType, DigDto>()
            };

            // Both saved icon sets and user choices must be present; if either is null or empty,
            // the result holds an empty dictionary, not null.
            if ( response.savedDataByLevels != null && response.savedDataByLevels.Any() &&
                 response.userChoices != null && response.userChoices.Count() > 0 )
            {
                for ( int level = 0; level < response.savedDataByLevels.Count(); level++ )
                {
                    var round = new DigDto();
                    // Level indices start at zero but keys at one: savedDataByLevels[0] becomes
                    // the round keyed (LineType)1, and [1] becomes (LineType)2.
                    round.BonusLevel = (LineType)( level + 1 );
                    round.Icons = response.savedDataByLevels[ level ];
                    round.SelectedIndex = response.userChoices[ level ];
                    // The level amount is the icon at the stored choice, so userChoices needs an
                    // entry per saved level, each inside that level's icons.
                    round.LevelAmount = round.Icons[ round.SelectedIndex ];
                    round.TotalWin = (long)response.amount;
                    restoreDto.RestoredRounds.Add( round.BonusLevel, round );
                }
            }

            return restoreDto;
        }
    }
}
