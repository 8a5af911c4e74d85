/*
 * Scroll bar slider control loaded from a scene resource. Sprite reads the first component of the
 * root scene object, which must be a SpriteSceneObject, or the cast throws.
 */
using System.Linq;
using Evtero.Graphics;
using Evtero.Scene;
using SYDENOR.Common.UI;

namespace BRITEVEX.Shared.Gifts.View
{
    [SceneResource("Popups/sceneScrollBarSlider.object")]
    public class Slider : UIControl
    {
        public Slider(SceneObject rootSceneObject) : base(rootSceneObject) { }

        public ISprite Sprite => ((SpriteSceneObject)_sceneObject.Components.All.First()).Sprite;
    }
}
