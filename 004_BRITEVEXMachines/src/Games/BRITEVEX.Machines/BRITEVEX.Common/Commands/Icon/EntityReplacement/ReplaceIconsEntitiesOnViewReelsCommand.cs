/*
 * Copies a whole view matrix into the stopped reel entities: the icon id at reel i, line j becomes
 * the drawable component of the entity at that same reel and line. Each reel's own list length
 * sets how many lines of it are written, so reels of different heights are handled.
 */
using System.Collections.Generic;
using Evtero.Ext;
using ReelsEngine;
using ReelsEngine.Components;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement
{
    /// <summary>
    /// Replace icons entities on view reels.
    /// The view reels are reels on the view space.
    /// </summary>
    public class ReplaceIconsEntitiesOnViewReelsCommand : ICommand
    {
        private readonly ReelEngine _reelEngine;
        private readonly List<List<int>> _viewReels;

        public ReplaceIconsEntitiesOnViewReelsCommand(ReelEngine reelEngine, List<List<int>> viewReels)
        {
            _reelEngine = reelEngine;
            _viewReels = viewReels;
        }

        public void Execute()
        {
            // The component index is looked up once and reused for every cell.
            var drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            for (var i = 0; i < _viewReels.Count; i++)
            {
                for (var j = 0; j < _viewReels[i].Count; j++)
                {
                    _reelEngine.GetStopedEntity(i, j).TrySetEntityIndex(drawableIndex, _viewReels[i][j]);
                }
            }
        }
    }
}
