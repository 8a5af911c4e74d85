/*
 * Renders a source view into an off-screen texture and shows that texture instead. The source is
 * attached under a hidden render target sized to the source's bounds. Each texture the target
 * produces is set on a texture node that sits after it under a shared root. Callers place
 * GetSnapshotView in the scene and call RefreshSnapshot to invalidate the target so it renders
 * again.
 */
using System;
using Evtero;
using Evtero.Content;
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.Snapshot
{
    public class SnapshotItem : ISnapshotItem, IDisposable
    {
        private readonly ContainerNode _root;
        private readonly RenderTargetNode _renderTargetNode;

        public SnapshotItem(AbstractNode sourceView, Game game)
        {
            _root = new ContainerNode(game);
            Rectangle coordinateSystem = sourceView.BoundingRect;
            TextureNode textureNode = new TextureNode(game) { DrawOrder = 1 };
            RenderStatesNode snapshotItemNode = new RenderStatesNode(game);
            snapshotItemNode.AddChild(textureNode);
            _renderTargetNode = CreateRenderTargetFromGame(game, coordinateSystem);
            _renderTargetNode.AddChild(sourceView);
            // The render target node is set invisible, and the snapshot is shown through the
            // texture node.
            _renderTargetNode.Visible = false;
            // The texture node is updated every time the renderer raises TextureReady, including
            // after each RefreshSnapshot.
            _renderTargetNode.Renderer.TextureReady += texture =>
            {
                textureNode.TextureRenderer.Texture = texture;
            };
            _root.AddChild(_renderTargetNode);
            _root.AddChild(snapshotItemNode);
        }
        public AbstractNode GetSnapshotView
        {
            get { return _root; }
        }
        public void RefreshSnapshot()
        {
            _renderTargetNode.Invalidate();
        }
        private RenderTargetNode CreateRenderTargetFromGame(Game game, Rectangle coordinateSystem)
        {
            // The target uses the source's bounds as its coordinate system and their width and
            // height as its size.
            var node = new RenderTargetNode(game) { Renderer = { CoordinateSystem = coordinateSystem } };
            node.Renderer.Mode = Evtero.Renderers.RenderTargetRendererMode.ReusableRenderTarget;
            node.Renderer.Size = new Size(coordinateSystem.Width, coordinateSystem.Height);
            return node;
        }
        public void Dispose()
        {
            _root.Dispose();
        }
    }
}
