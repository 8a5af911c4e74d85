using Evtero;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Interface
{
    /// <summary>The host's placing of mini game scenes on the screen (MinigameCommonService in the machines).</summary>
    public interface ICommonService
    {
        void CenterSceneFullPosition(SceneObject scene, Game game);

        void CenterScene(SceneObject scene, Game game);

        void FixSlotCoordinateSystemPosition(SceneObject roundScene);

        int FooterDrawOrder { get; }
    }
}
