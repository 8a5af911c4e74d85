/*
 * Turns a config dictionary into one rule for one target reel, then applies it when replacing
 * icons. A cell on the target reel gets the offset added when two things hold: the response's icon
 * in that cell is between min and max inclusive, and the response's icon in the same row of the
 * source reel equals the mask. The checks read SpinResponse.ViewReels, while the writes go to the
 * context's ViewReels. An earlier replacer's output therefore never changes which cells match.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public class BorderIconReplacer : IIconReplacer
    {
        private readonly int _targetReel;
        private readonly int _sourceReel;
        private readonly int _min;
        private readonly int _max;
        private readonly int _mask;
        private readonly int _offset;

        public BorderIconReplacer(Dictionary<string, object> data)
        {
            // All six keys must be present, because a missing key makes the dictionary indexer
            // throw KeyNotFoundException.
            _targetReel = data["targetReel"].Int();
            _sourceReel = data["sourceReel"].Int();
            _min = data["min"].Int();
            _max = data["max"].Int();
            _mask = data["mask"].Int();
            _offset = data["offset"].Int();
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            var hasChanges = false;
            var reel = iconReplaceContext.ViewReels[_targetReel];
            // The row count comes from the context grid, but the rows are read from the response
            // grid. Both target and source reels in the response need at least that many rows.
            for (int i = 0; i < reel.Count; i++)
            {
                var iconName = iconReplaceContext.SpinResponse.ViewReels[_targetReel][i];
                if (iconName >= _min &&
                    iconName <= _max &&
                    iconReplaceContext.SpinResponse.ViewReels[_sourceReel][i] == _mask)
                {
                    // Example: min 10, max 12, mask 5 and offset 100. A response icon of 11 with a
                    // 5 beside it on the source reel is written as 111.
                    iconReplaceContext.ViewReels[_targetReel][i] = iconName + _offset;
                    hasChanges = true;
                }
            }
            return hasChanges;
        }
    }
}
