/*
 * Bundles render objects built from one sprite batch manager: two quad batches over it and a
 * device context from its render support.
 */
namespace Evtero.Graphics
{
    public class RenderContext
    {
        public RenderContext(SpriteBatchManager batchStateManager)
        {
            BatchStateManager = batchStateManager;
            // Two distinct QuadBatch instances share the same manager.
            VertexBasedQuadBatch = new Batching.QuadBatch(batchStateManager);
            QuadBatch = new Batching.QuadBatch(batchStateManager);
            DeviceContext = new DeviceContext(batchStateManager.RenderSupport);
        }

        public DeviceContext DeviceContext { get; private set; }

        public SpriteBatchManager BatchStateManager { get; private set; }

        public Batching.QuadBatch VertexBasedQuadBatch { get; private set; }

        public Batching.QuadBatch QuadBatch { get; private set; }
    }
}
