/*
 * Adds a BoundingRect property to GameComponent through an extension block. Nodes report their own
 * rect and scene objects report their model's rect. Anything else, including a scene object
 * without a model, yields an empty Rectangle.
 */
using Evtero.Scene;
using Evtero.Scene.V3;

namespace Evtero.Ext
{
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
