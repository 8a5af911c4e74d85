/*
 * Picks the best run of one icon on a reel tape, and the best run among several icons, from the
 * segments that GetSequences yields in order.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelSegmentation
{
    public class SegmentExaminator
    {
        #region Public methods

        public static SegmentDescription FindMaxStackedSequence(List<int> tape, int iconIndex)
        {
            SegmentDescription resultSequence = SegmentDescription.Invalid;
            foreach (SegmentDescription sequence in tape.GetSequences(iconIndex))
            {
                // An edge run replaces a middle run even when shorter: for tape [5,1,1,1,2,1] and
                // icon 1, run 1..3 (Middle) gives way to run 5..5 (End). Otherwise only a strictly
                // longer run wins, so ties keep the earlier run.
                var isStart = resultSequence.Location == SegmentLocation.Middle &&
                              sequence.Location != SegmentLocation.Middle;
                
                if (sequence.Length > resultSequence.Length || isStart)
                    resultSequence = sequence;
            }

            return resultSequence;
        }

        public static KeyValuePair<int, SegmentDescription> FindMaxStackedSequenceOfIcons(List<int> tape, params int[] iconIds)
        {
            KeyValuePair<int, SegmentDescription> maxSequence = new KeyValuePair<int, SegmentDescription>(-1, SegmentDescription.Invalid);

            foreach (int iconId in iconIds)
            {
                SegmentDescription sequence = FindMaxStackedSequence(tape, iconId);
                // A tie keeps the icon listed first. If no icon occurs, the result stays (-1,
                // Invalid).
                if (sequence.Length > maxSequence.Value.Length)
                {
                    maxSequence = new KeyValuePair<int,SegmentDescription>(iconId, sequence);   
                }
            }

            return maxSequence;
        }

        #endregion //Public methods
    }
}
