/*
 * Positions scenes on screen and supplies the draw order used for popups.
 */
using Evtero;
using Evtero.Scene;

namespace NewMinigameEngine.Core
{
    public interface IScenePositioningService
    {
        void CenterScene(SceneObject roundScene, Game game);
        void FixSlotCoordinateSystemPosition(SceneObject roundScene);
        int FooterDrawOrder { get; }
    }
}
