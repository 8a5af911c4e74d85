/*
 * Container that drives a RenderTargetRenderer from its update loop. The renderer renders when it
 * is flagged invalid, or on every update when its mode is Dynamic. Invalidate sets the flag again.
 * The node disposes the renderer with itself.
 */
using Evtero.Models;
using Evtero.Renderers;

namespace Evtero.Scene.V3
{
    public class RenderTargetNode : ContainerNode
    {
        private bool _invalid = true;

        public RenderTargetNode(Game game) : base(game)
        {
            Renderer = new RenderTargetRenderer();
        }

        public RenderTargetRenderer Renderer { get; private set; }

        public void Invalidate()
        {
            _invalid = true;
        }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            base.Update(time, transformModel, customModels);
            // Skips rendering only when the node is clean and the mode is not Dynamic.
            if (!_invalid && Renderer.Mode != RenderTargetRendererMode.Dynamic)
                return;
            // When the renderer has neither a size nor a coordinate system, the node's bounding
            // rect is used as the coordinate system.
            if (Renderer.Size.IsZero && Renderer.CoordinateSystem.Size.IsZero)
                Renderer.CoordinateSystem = BoundingRect;
            // The flag is cleared only after a successful render, so a failed render is retried on
            // the next update.
            if (Renderer.Render(Game.GraphicsDevice))
                _invalid = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Renderer.Dispose();
            base.Dispose(disposing);
        }
    }
}
