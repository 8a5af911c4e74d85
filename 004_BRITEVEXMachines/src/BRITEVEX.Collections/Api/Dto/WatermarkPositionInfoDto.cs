using Evtero;

namespace BRITEVEX.Collections.Api.Dto
{
    /// <summary>Where on the screen a reel position (by its linear index, row by row) stands, for the collections' watermarks.</summary>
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
