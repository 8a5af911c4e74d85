/*
 * Lets a SceneObjectModel compute its world parameters beneath a scene node. It builds a temporary
 * parent model from the node's world position, transform, color, origin and bounding size, marks
 * every dirty flag, and passes it to the model's own CalculateWorldParams.
 */
using Evtero.Scene;
using Evtero.Scene.V3;

namespace Evtero
{
    public static class SceneObjectModelNodeExtensions
    {
        public static void CalculateWorldParams(this SceneObjectModel model, AbstractNode parentNode)
        {
            var parent = new SceneObjectModel();
            var world = parentNode.TransformModel.WorldTransform;
            parent.worldPosition = world.Position;
            parent.worldTransform = world.Transform;
            parent.worldColor = parentNode.TransformModel.WorldColor;
            parent.origin = parentNode.TransformModel.Origin;
            parent.size = new Size(parentNode.BoundingRect.Width, parentNode.BoundingRect.Height);
            parent.Dirty = SceneObjectModel.DirtyFlags.All;
            model.CalculateWorldParams(parent);
        }
    }
}
