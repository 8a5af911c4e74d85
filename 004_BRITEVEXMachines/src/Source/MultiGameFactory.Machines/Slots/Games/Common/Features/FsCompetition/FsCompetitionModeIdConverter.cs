/*
 * Maps a free-spin mode id to a list holding at most one game-field number.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FsCompetition
{
    // mapping chosen: no file of the sources gives it
    public class FsCompetitionModeIdConverter
    {
        public List<int> ConvertFreeSpinModeIdToGameFields(int freeSpinModeId, int[] alternateModeFsModeIds)
        {
            var gameFields = new List<int>();

            // An id found in the alternate array yields its index plus one, so with alternates {7,
            // 9} an id of 9 gives field 2. Otherwise a positive id is used as it is, and zero or a
            // negative id gives an empty list.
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
