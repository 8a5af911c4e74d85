using Evtero;

namespace BRITEVEX.AnimationBuilder.Contracts
{
    /// <summary>
    /// Where an icon place of a game field stands in the world (game field, reel, line).
    /// </summary>
    public interface IPositionOnReelsProvider
    {
        Vector2D GetWorldPosition(int gameFieldIndex, int reelIndex, int lineIndex);
    }
}
