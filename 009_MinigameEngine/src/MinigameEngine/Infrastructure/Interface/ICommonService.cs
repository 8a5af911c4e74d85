/*
 * Scene helpers for centring a scene in the game and for the footer draw order.
 */
using Evtero;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Interface
{
    public interface ICommonService
    {
        void CenterSceneFullPosition(SceneObject scene, Game game);

        void CenterScene(SceneObject scene, Game game);

        void FixSlotCoordinateSystemPosition(SceneObject roundScene);

        int FooterDrawOrder { get; }
    }
}
