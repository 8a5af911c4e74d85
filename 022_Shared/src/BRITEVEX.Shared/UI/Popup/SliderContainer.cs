/*
 * Wraps the scroll bar background scene as a UI control and exposes its sprite.
 */
using Evtero;
using Evtero.Scene;
using Evtero.SceneV2.Widgets;
using SYDENOR.Common.Input;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Audio;
using System.Linq;
using BRITEVEX.Shared.Gifts;

namespace BRITEVEX.Shared.Gifts.View
{
    [SceneResource("Popups/sceneScrollBarBg.object", Constructor = ScreenConstructor.Last)]
    public class SliderContainer : UIControl
    {
        public SliderContainer(SceneObject rootSceneObject) : base(rootSceneObject)
        {
        }

        public SpriteSceneObject SpriteSceneObject
        {
            get
            {
                // Casts the first component of the root object. If there are no components, First
                // throws; if the first component is not a sprite, the cast throws
                // InvalidCastException.
                return (SpriteSceneObject)_sceneObject.Components.All.First();
            }
        }

    }
}
