using Evtero.Scene;
using Evtero.Scene.V3;

namespace Evtero.Ext
{
    /// <summary>
    /// The bounds of a component taken out of a search, where its type is only GameComponent (LucyOnReelsPromotionIconInjectComponent
    /// scales its icons to the slot's "slot_start" frame): a V3 node's bounding rect, a scene object's model bounds (its "Bounds"
    /// property), else an empty rectangle.
    /// </summary>
    public static class GameComponentBoundsExtensions
    {
        extension(GameComponent component)
        {
            public Rectangle BoundingRect
            {
                get
                {
                    var node = component as AbstractNode;
                    if (node != null)
                    {
                        return node.BoundingRect;
                    }
                    var sceneObject = component as SceneObject;
                    if (sceneObject != null && sceneObject.Model != null)
                    {
                        return sceneObject.Model.BoundingRect;
                    }
                    return new Rectangle();
                }
            }
        }
    }
}
