/*
 * Holds two stop delays and a list of gamefield indexes, and says whether an index is in that list
 * and at what position. Built as (100, 50, 2, 0), the list is {2, 0}, so Contains(0) is true and
 * Contains(1) is false.
 */
using System.Linq;
using Linq.Extras;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto
{
    public class SeriesStopOrderGameFieldsDto
    {
        public int[] parallelOrderIndexes;
        public int delayGamefieldStop;
        public int delayParallelGamefieldStop;

        public SeriesStopOrderGameFieldsDto(int delay, int parallelDelay, params int[] parallelOrder)
        {
            parallelOrderIndexes = parallelOrder;
            delayGamefieldStop = delay;
            delayParallelGamefieldStop = parallelDelay;
        }

        public bool Contains(int index)
        {
            return parallelOrderIndexes.Contains(index);
        }

        public int IndexOf(int index)
        {
            return parallelOrderIndexes.IndexOf(index);
        }
    }
}
