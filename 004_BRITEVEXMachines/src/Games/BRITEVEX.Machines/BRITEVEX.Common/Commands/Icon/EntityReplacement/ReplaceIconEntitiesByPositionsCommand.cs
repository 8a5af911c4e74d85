/*
 * Sets the drawable component of stopped reel entities to one icon id at a set of linear
 * positions. Each position is turned into a reel and line by LinearMatrixUtils using the engine's
 * reel count. The entity at that spot then gets the icon id through TrySetEntityIndex. Without
 * given positions, every cell of the reel grid is used.
 */
using Evtero.Entities;
using Evtero.Ext;
using ReelsEngine;
using ReelsEngine.Components;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement
{
    /// <summary>
    /// Replace icons in positions 
    /// <remarks>IMPORTANT: the IconModel should be hidden (alpha = 0) during execution, otherwise the icon's images visibility won't change</remarks>
    /// </summary>
    public class ReplaceIconEntitiesByPositionsCommand : ICommand
    {
        private readonly ReelEngine _reelEngine;
        private readonly int _iconId;
        private readonly int[] _positions;

        public ReplaceIconEntitiesByPositionsCommand(ReelEngine reelEngine, int iconId, int[] positions = null)
        {
            _reelEngine = reelEngine;
            _iconId = iconId;
            // GetDefaultPositions reads _reelEngine, so the engine must be assigned before this
            // line runs.
            _positions = positions ?? GetDefaultPositions();
        }

        public void Execute()
        {
            // The component index is looked up once and reused for every position.
            var drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            for (int i = 0; i < _positions.Length; i++)
            {
                int reel, line;

                LinearMatrixUtils.GetPositionFromLinearIndex(_positions[i], _reelEngine.ReelConfig.ReelCount, out reel, out line);
                SetEntity(drawableIndex, reel, line, _iconId);
            }
        }

        private int[] GetDefaultPositions()
        {
            // One entry per grid cell, holding 0 up to the cell count minus 1; for 5 reels and 3
            // lines that is 15 positions, 0 through 14.
            var positions = new int[_reelEngine.ReelConfig.ReelCount * _reelEngine.ReelConfig.LineCount];

            for (int i = 0; i < positions.Length; i++)
            {
                positions[i] = i;
            }

            return positions;
        }

        private void SetEntity(Index drawableIndex, int reel, int line, int iconId)
        {
            // Targets the stopped-reel entity at that cell; whether the Try call succeeded is not
            // checked.
            _reelEngine.GetStopedEntity(reel, line).TrySetEntityIndex(drawableIndex, iconId);
        }
    }
}
