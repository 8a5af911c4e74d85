namespace Evtero.Graphics
{
    /// <summary>
    /// One frame's drawing of a V3 node tree: the sprite batch the nodes draw into, with its stack of batch states
    /// (a node pushes its blend/effect states, draws, and pops them).
    /// </summary>
    public class RenderContext
    {
        public RenderContext(SpriteBatchManager batchStateManager)
        {
            BatchStateManager = batchStateManager;
            VertexBasedQuadBatch = new Batching.QuadBatch(batchStateManager);
            QuadBatch = new Batching.QuadBatch(batchStateManager);
            DeviceContext = new DeviceContext(batchStateManager.RenderSupport);
        }

        /// <summary>The graphics device's own states the frame is drawn with (its default rasterizer context and projection).</summary>
        public DeviceContext DeviceContext { get; private set; }

        public SpriteBatchManager BatchStateManager { get; private set; }

        /// <summary>The batch nodes draw their own quads (lines, meshes) through, into <see cref="BatchStateManager"/>.</summary>
        public Batching.QuadBatch VertexBasedQuadBatch { get; private set; }

        /// <summary>The batch nodes draw textured quads (text glyphs) through, into <see cref="BatchStateManager"/>.</summary>
        public Batching.QuadBatch QuadBatch { get; private set; }
    }
}
