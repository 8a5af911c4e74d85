using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FsCompetition
{
    /// <summary>
    /// The game fields the player chose for the free spins, read from the free-spin mode id. Our reading (no file of
    /// the first commit gives the mapping): a mode id of the alternate modes stands for the field at its place in the
    /// alternate list (the first for field 1), any other mode id above 0 is the chosen field's id; mode 0 (no free
    /// spins mode) chose none.
    /// </summary>
    public class FsCompetitionModeIdConverter
    {
        public List<int> ConvertFreeSpinModeIdToGameFields(int freeSpinModeId, int[] alternateModeFsModeIds)
        {
            var gameFields = new List<int>();

            var alternateIndex = alternateModeFsModeIds != null ? Array.IndexOf(alternateModeFsModeIds, freeSpinModeId) : -1;
            if (alternateIndex != -1)
            {
                gameFields.Add(alternateIndex + 1);
            }
            else if (freeSpinModeId > 0)
            {
                gameFields.Add(freeSpinModeId);
            }

            return gameFields;
        }
    }
}
