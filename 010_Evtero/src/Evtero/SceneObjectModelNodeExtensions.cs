using Evtero.Graphics;
using Evtero.Scene;
using Evtero.Scene.V3;

namespace Evtero
{
    /// <summary>
    /// An older scene object's model worked out under a V3 node (an older scene object put on a V3 view, as
    /// SpinnerOverlayWithTextFactory's touch hook): the node's world values are taken as SceneObjectNode hands them
    /// each frame. An extension, so that CalculateWorldParams(null) keeps meaning the SceneObjectModel overload.
    /// </summary>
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
