/*
 * Draws a nine-patch sprite owned by the node. The sprite is placed with the node's world
 * position, transform, origin and color, and stretched to the size of the bounding rect.
 */
namespace Evtero.Scene.V3
{
    public class NinePatchNode : AbstractNode
    {
        private readonly Graphics.NinePatchSprite _sprite = new Graphics.NinePatchSprite();

        public NinePatchNode(Game game) : base(game)
        {
        }

        public Graphics.NinePatchSprite NinePatchSprite
        {
            get { return _sprite; }
        }

        public override void Draw(Graphics.RenderContext renderContext)
        {
            var world = TransformModel.WorldTransform;
            // The size comes from BoundingRect, not from the sprite, so resizing the node resizes
            // the patch.
            _sprite.Draw(world.Position, TransformModel.Origin, world.Transform, TransformModel.WorldColor, BoundingRect.Size, renderContext.BatchStateManager);
        }
    }
}
