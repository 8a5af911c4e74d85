/*
 * A linear layout that, when WorldCullRect has positive size, draws only visible children whose
 * transformed bounds touch that rectangle. Draw records whether any drawn child interrupts
 * batching, and IsInterruptBatch reports that flag. With an empty cull rect, both fall back to the
 * base layout.
 */
using Evtero.Graphics;
using Evtero.Scene.V3;

namespace Evtero.Ext.Layouts.V3
{
    public class CullingLinearLayout : LinearLayout
    {
        private bool _interruptBatch;

        public CullingLinearLayout(Game game, Direction direction)
            : base(game, direction)
        {
        }

        public Rectangle WorldCullRect { get; set; }

        public override void Draw(RenderContext renderContext)
        {
            var cull = WorldCullRect;
            // A zero or negative width or height turns culling off.
            if (cull.Width <= 0 || cull.Height <= 0)
            {
                base.Draw(renderContext);
                return;
            }

            _interruptBatch = false;
            foreach (var child in Children)
            {
                if (child.Visible && Intersects(child, cull))
                {
                    child.Draw(renderContext);
                    // Only drawn children contribute, so a culled child that would interrupt
                    // batching does not set the flag.
                    _interruptBatch |= child.IsInterruptBatch;
                }
            }
        }

        public override bool IsInterruptBatch
        {
            get { return WorldCullRect.Width <= 0 || WorldCullRect.Height <= 0 ? base.IsInterruptBatch : _interruptBatch; }
        }

        private static bool Intersects(AbstractNode child, Rectangle cull)
        {
            var bounds = child.BoundingRect;
            var world = child.TransformModel;
            // Only two opposite corners are transformed, and Min/Max orders them so a mirroring
            // transform still gives left <= right and top <= bottom.
            var a = world.TransformVector(new Vector2D(bounds.X, bounds.Y));
            var b = world.TransformVector(new Vector2D(bounds.X + bounds.Width, bounds.Y + bounds.Height));
            float left = System.Math.Min(a.X, b.X), right = System.Math.Max(a.X, b.X);
            float top = System.Math.Min(a.Y, b.Y), bottom = System.Math.Max(a.Y, b.Y);
            // Edges that only touch count as overlapping, because the tests use >= and <=.
            return right >= cull.X && left <= cull.X + cull.Width && bottom >= cull.Y && top <= cull.Y + cull.Height;
        }
    }
}
