/*
 * Maps a start response to the goals and the pick limit.
 */
using BRITEVEX.Machines.MiniGames.Infra;
using System;
using System.Runtime.CompilerServices;

namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public class StartBonusGameConverter : ServerConverter<StartBonusGameDto>
    {
        public override StartBonusGameDto Convert(BRITEVEX.Shared.API.Model.GameNRE.CommonResponse response)
        {
            // PickCount comes from bonusMaxLevel, the same field the restore converter uses for
            // MaxPickCount.
            return new StartBonusGameDto() { Goals = response.values, PickCount = response.bonusMaxLevel };
        }
    }
}
