/*
 * Pairs a linear index with a world position, both fixed at construction.
 */
using Evtero;

namespace BRITEVEX.Collections.Api.Dto
{
    public class WatermarkPositionInfoDto
    {
        public WatermarkPositionInfoDto(int linearIndex, Vector2D worldPosition)
        {
            LinearIndex = linearIndex;
            WorldPosition = worldPosition;
        }

        public int LinearIndex { get; }

        public Vector2D WorldPosition { get; }
    }
}
