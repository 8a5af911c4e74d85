using Evtero.Scene.V3;

namespace SYDENOR.Common.View.Snapshot
{
    public class SnapshotData
    {
        /// <summary>
        /// Gets or sets the renderTarget instance.
        /// </summary>
        /// <value>The renderTarget.</value>
        public RenderTargetNode RenderTarget;

        public TextureNode TextureNode;

        public SnapshotData(RenderTargetNode renderTarget, TextureNode texture)
        {
            RenderTarget = renderTarget;
            TextureNode = texture;
        }
    }
}
