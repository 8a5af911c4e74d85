/*
 * Maps a game field, reel and line index to a world position.
 */
using Evtero;

namespace BRITEVEX.AnimationBuilder.Contracts
{
    public interface IPositionOnReelsProvider
    {
        Vector2D GetWorldPosition(int gameFieldIndex, int reelIndex, int lineIndex);
    }
}
