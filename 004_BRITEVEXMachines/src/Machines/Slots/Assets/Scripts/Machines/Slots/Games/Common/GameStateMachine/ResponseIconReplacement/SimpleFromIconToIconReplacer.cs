/*
 * Rewrites view reel icons in place through a fixed id-to-id table and returns true if any cell
 * matched a key.
 */
using System.Collections.Generic;
using ReelsEngine.BaseGame.Lines;
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public class SimpleFromIconToIconReplacer : IIconReplacer
    {
        private readonly Dictionary<int, int> _replaceIcons;

        public SimpleFromIconToIconReplacer(Dictionary<int, int> replaceIcons)
        {
            _replaceIcons = replaceIcons;
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            var result = false;

            for (var i = 0; i < iconReplaceContext.ViewReels.Count; i++)
            {
                for (var j = 0; j < iconReplaceContext.ViewReels[i].Count; j++)
                {
                    // Each cell is looked up once in a single pass, so {1:2, 2:3} turns 1 into 2,
                    // not 3. Each reel's own count is used, so ragged reels are fine.
                    if (!_replaceIcons.ContainsKey(iconReplaceContext.ViewReels[i][j])) continue;
                    iconReplaceContext.ViewReels[i][j] = _replaceIcons[iconReplaceContext.ViewReels[i][j]];
                    result = true;
                }
            }

            return result;
        }
    }
}
