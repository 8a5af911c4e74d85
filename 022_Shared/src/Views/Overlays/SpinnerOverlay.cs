/*
 * Exposes the alpha of the preloader scene's sprite; the sprite is the first SpriteSceneObject
 * component of the root's first child, found once in the constructor, and First() throws if there
 * is none.
 */
using System.Linq;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Common.Views.Overlays
{
    [SceneResource("scenePreloader.object", ScreenConstructor.GameScreen)]
    public class SpinnerOverlay : UIControl, ICancallable
    {
        private readonly Evtero.Scene.SceneObject _hidingObject;

        public SpinnerOverlay(Evtero.Scene.SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            _hidingObject = _sceneObject.GetFirstChild<Evtero.Scene.SceneObject>().Components.All.OfType<Evtero.Scene.SpriteSceneObject>().First();
        }
        public byte Alpha { get { return _hidingObject.Model.Color.A; } }

        public void Cancel()
        {
        }
    }
}
