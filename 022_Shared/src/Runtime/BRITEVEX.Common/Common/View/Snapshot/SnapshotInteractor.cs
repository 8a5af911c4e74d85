/*
 * Captures a view into a texture. It temporarily reparents the view under a render target inside
 * the snapshot node, waits two frame pulses, moves the view back, and keeps a texture node holding
 * the rendered image. Initialize must supply the snapshot node before TakeSnapshot, since every
 * new node is created from its game and added to it. The latest capture is kept as the current
 * snapshot. A flag records whether its texture was added as a view; AddCurrentSnapshotToTexture
 * and RemoveSnapshot check that flag, while Dispose releases the current nodes regardless of it.
 */
using System;
using SYDENOR.Common.UI.Controls;
using Evtero;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using Evtero.Scene.V3;
using Evtero.Renderers;
using Evtero.Components;
using Evtero.Scene;

namespace SYDENOR.Common.View.Snapshot
{
    public class SnapshotInteractor : ISnapshotInteractor
    {
        private readonly Game _game;

        private SnapshotBackNode _snapshotNode;
        private bool _addedToNode;

        private SnapshotData _current;
        public SnapshotData Current => _current;

        public SnapshotInteractor(Game game)
        {
            _game = game;
        }

        public void Initialize(SnapshotBackNode node)
        {
            _snapshotNode = node;
        }

        /// <summary>
        /// Sizes the render target to the capture rectangle, so planes giving 0,0,1920,1080 yield a
        /// 1920x1080 target.
        /// </summary>
        private RenderTargetNode CreateRenderTargetFromGame(Game game, Rectangle coordinateSystem)
        {
            var newNode = new RenderTargetNode(_snapshotNode.Game)
            {
                Renderer = { CoordinateSystem = coordinateSystem }
            };
            newNode.Renderer.Mode = RenderTargetRendererMode.Size;
            newNode.Renderer.Size = new Size(coordinateSystem.Width, coordinateSystem.Height);
            return newNode;
        }

        public async Task<SnapshotData> TakeSnapshot(ContainerNode view, CancellationToken token, bool addTexture)
        {
            // The capture area is the current projection planes converted to a rectangle. The
            // texture is placed at its origin so the image lines up with where the view was drawn.
            var coordSystem = RectangleF.ToRectangle(view.Game.RenderContext.DeviceContext.ProjectionState.Description.Planes);
            var texture = new TextureNode(_snapshotNode.Game);

            texture.TransformModel.Position = new Vector2D(coordSystem.X, coordSystem.Y);
            var renderTarget = CreateRenderTargetFromGame(_snapshotNode.Game, coordSystem);
            // The texture node shows nothing until the renderer raises this event with the
            // rendered texture.
            renderTarget.Renderer.TextureReady += tex =>
            {
                texture.TextureRenderer.Texture = tex;
            };

            // The render target joins the snapshot node first. The view then leaves the snapshot
            // node's views and goes under the render target, so it is drawn into the target.
            _snapshotNode.AddChild(renderTarget);
            _snapshotNode.RemoveView(view);
            renderTarget.AddChild(view);

            _snapshotNode.AddChild(texture);

            try
            {
                //Wait for texture to appear
                await TaskUtils.FromEvent<float>(a => _game.FramePulse.FramePulsate += a, a => _game.FramePulse.FramePulsate -= a, token);
                //Wait for texture to appear
                await TaskUtils.FromEvent<float>(a => _game.FramePulse.FramePulsate += a, a => _game.FramePulse.FramePulsate -= a, token);
            }
            catch (OperationCanceledException)
            {
                // On cancellation, the view is returned to the snapshot node and both new nodes
                // are disposed before rethrowing. The existing current snapshot is left untouched.
                renderTarget.Active = false;
                renderTarget.RemoveChild(view, ComponentRemoveMode.JustRemove);
                _snapshotNode.AddView(view);
                DisposeContainer(texture);
                DisposeContainer(renderTarget);
                throw;
            }

            // The view is detached with JustRemove, not the JustDispose used for nodes being
            // released, and is handed back to the snapshot node.
            renderTarget.Active = false;
            renderTarget.RemoveChild(view, ComponentRemoveMode.JustRemove);

            _snapshotNode.AddView(view);
            // The texture leaves the child list here and comes back as a view only when addTexture
            // is true.
            _snapshotNode.RemoveChild(texture);

            if (addTexture)
            {
                _addedToNode = true;
                _snapshotNode.AddView(texture);
            }

            // The stored render target is inactive but stays a child of the snapshot node until it
            // is disposed or removed.
            _current = new SnapshotData(renderTarget, texture);

            return _current;
        }

        public void AddCurrentSnapshotToTexture()
        {
            // Adds the texture at most once per snapshot. The flag is already set when
            // TakeSnapshot added it.
            if (!_addedToNode && Current != null)
            {
                _snapshotNode.AddView(Current.TextureNode);
                _addedToNode = true;
            }
        }

        public void Dispose()
        {
            if (_current != null)
            {
                DisposeContainer(_current.RenderTarget);
                DisposeContainer(_current.TextureNode);
                _current = null;
            }
        }

        /// <summary>
        /// A node with a parent is removed through that parent with JustDispose, and a parentless
        /// node is disposed directly.
        /// </summary>
        private void DisposeContainer(AbstractNode node)
        {
            var container = node.Parent;
            if (container != null)
            {
                container.RemoveChild(node, ComponentRemoveMode.JustDispose);
            }
            else
            {
                node.Dispose();
            }
        }

        public void RemoveSnapshot()
        {
            // Only acts when the texture was added as a view. It disposes both the texture and the
            // render target but keeps the current snapshot reference.
            if (_addedToNode && Current != null)
            {
                _snapshotNode.RemoveView(Current.TextureNode, ComponentRemoveMode.JustDispose);
                _snapshotNode.RemoveChild(Current.RenderTarget, ComponentRemoveMode.JustDispose);
                _addedToNode = false;
            }
        }
    }
}
