/*
 * Stores icon positions on the reels for each reel engine and turns a reel/line pair into
 * coordinates through the transform of the icons holder node. PositionOnReelsDto keeps one
 * PositionOnReelsEngineDto per engine, indexed in the order supplied. Each of those searches its
 * PositionOnReelsInfo list and throws InvalidOperationException when no entry matches.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto
{
    public class PositionOnReelsDto
    {
        private readonly PositionOnReelsEngineDto[] _positionOnReelsEngineDto;

        public PositionOnReelsDto(params PositionOnReelsEngineDto[] positionOnReelsEngineDto)
        {
            _positionOnReelsEngineDto = positionOnReelsEngineDto;
        }

        public PositionOnReelsEngineDto[] PositionOnReelsEngineDto { get { return _positionOnReelsEngineDto; } }

        /// <summary>
        /// Defaults to index 0, which is the only entry when the DTO is built from a single engine.
        /// An index outside the array throws IndexOutOfRangeException.
        /// </summary>
        public PositionOnReelsEngineDto GetPositionOnReelsEngineDto(int engineIndex = 0)
        {
            return _positionOnReelsEngineDto[engineIndex];
        }
    }

    public class PositionOnReelsEngineDto
    {
        private readonly List<PositionOnReelsInfo> _positionOnReelsInfos;
        private readonly ContainerNode _parent;

        public PositionOnReelsEngineDto(List<PositionOnReelsInfo> positionOnReelsInfos, ContainerNode parent)
        {
            _positionOnReelsInfos = positionOnReelsInfos;
            _parent = parent;
        }

        public Vector2D GetWorldPositionOnReels(int reelNumber, int lineNumber)
        {
            // The local position is taken from the holder's current world matrix. The holder's
            // world params are then recalculated from its own parent's TransformModel, and its
            // world position is added as translation. _parent.Parent must be non-null.
            var position = GetLocalPositionOnReels(reelNumber, lineNumber);
            _parent.TransformModel.CalculateWorldParams(_parent.Parent.TransformModel);
            return position + _parent.TransformModel.WorldTransform.Position;
        }

        /// <summary>
        /// Averages the world positions of every recorded line on one reel; with lines at Y 100,
        /// 200 and 300, the result's Y is 200. Each line triggers its own world recalculation.
        /// </summary>
        public Vector2D GetWorldPositionOnReels(int reelNumber)
        {
            var sum = Vector2D.Zero;
            var count = 0;
            for (int i = 0; i < _positionOnReelsInfos.Count; i++)
            {
                if (_positionOnReelsInfos[i].ReelNumber == reelNumber)
                {
                    sum += GetWorldPositionOnReels(reelNumber, _positionOnReelsInfos[i].LineNumber);
                    count++;
                }
            }

            if (count == 0)
                throw new System.InvalidOperationException($"There's no PositionOnReelsInfo for reel:{reelNumber}");

            return sum / count;
        }

        public Vector2D GetLocalPositionOnReels(int reelNumber, int lineNumber)
        {
            PositionOnReelsInfo p = null;
            for (int i = 0; i < _positionOnReelsInfos.Count; i++)
            {
                if (_positionOnReelsInfos[i].ReelNumber == reelNumber && _positionOnReelsInfos[i].LineNumber == lineNumber)
                {
                    p = _positionOnReelsInfos[i];
                    break;
                }
            }

            if (p == null)
                throw new System.InvalidOperationException($"There's no PositionOnReelsInfo for reel:{reelNumber} and line:{lineNumber}");

            // Maps the stored position through the holder's world transform matrix. The
            // world-position overloads then add the holder's world position to this result.
            return Matrix2D.Multiply(_parent.TransformModel.WorldTransform.Transform, p.Position);
        }
    }

    public class PositionOnReelsInfo
    {
        public readonly int ReelNumber;
        public readonly int LineNumber;
        public readonly Vector2D Position;

        public PositionOnReelsInfo(int reelNumber, int lineNumber, Vector2D position)
        {
            ReelNumber = reelNumber;
            LineNumber = lineNumber;
            Position = position;
        }
    }
}
