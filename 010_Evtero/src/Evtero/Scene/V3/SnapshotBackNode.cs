/*
 * Shows a stack of views where only the most recent one stays live. Each earlier view is moved
 * into a hidden render target, and that target's texture is drawn behind the live view through a
 * render-states node whose Effect callers can set. The three children are ordered snapshot,
 * texture, live view. Adding a view freezes the previous live one into the snapshot. Removing the
 * live view promotes the most recently frozen one back to live.
 */
using Evtero.Graphics;
using SYDENOR.Common.UI.Controls;

namespace Evtero.Scene.V3
{
    public class SnapshotBackNode : ContainerNode, ISnapshotNode<AbstractNode>
    {
        private readonly RenderTargetNode _snapshot;
        private readonly RenderStatesNode _textureStates;
        private readonly TextureNode _texture;
        private readonly ContainerNode _lastContainer;
        /// <summary>
        /// The view currently in _lastContainer, or null when the stack is empty.
        /// </summary>
        private AbstractNode _last;

        public SnapshotBackNode(Game game) : base(game)
        {
            // Not itself shown. Its rendered output reaches _texture through TextureReady.
            _snapshot = new RenderTargetNode(game) { DrawOrder = 0, Visible = false };
            // Stays hidden until at least one view has been frozen into the snapshot.
            _textureStates = new RenderStatesNode(game) { DrawOrder = 1, Visible = false };
            _texture = new TextureNode(game);
            _lastContainer = new ContainerNode(game) { DrawOrder = 2 };
            _snapshot.Renderer.TextureReady += t => _texture.TextureRenderer.Texture = t;
            _textureStates.AddChild(_texture);
            AddChild(_snapshot);
            AddChild(_textureStates);
            AddChild(_lastContainer);
        }

        public TextureNode Texture
        {
            get { return _texture; }
        }

        public Effect Effect
        {
            get { return _textureStates.RenderStates.Effect; }
            set { _textureStates.RenderStates.Effect = value; }
        }

        public void AddView(AbstractNode child)
        {
            if (_last != null)
            {
                // ComponentRemoveMode.None moves the view without deinitializing it.
                _lastContainer.RemoveChild(_last, ComponentRemoveMode.None);
                _snapshot.AddChild(_last);
                _snapshot.Invalidate();
                _textureStates.Visible = true;
            }
            _last = child;
            _lastContainer.AddChild(child);
        }

        public void RemoveView(AbstractNode child, ComponentRemoveMode mode)
        {
            RemoveView(child, -1, mode);
        }

        public void RemoveView(AbstractNode child, int requestId = -1, ComponentRemoveMode mode = ComponentRemoveMode.Deinitialize)
        {
            if (_last == null)
                return;
            // A view that is not live is removed from the snapshot with the caller's mode, and the
            // snapshot is re-rendered. The texture is hidden once nothing is left in the snapshot.
            if (_last != child)
            {
                _snapshot.RemoveChild(child, mode);
                _snapshot.Invalidate();
                _textureStates.Visible = _snapshot.Children.Count > 0;
                return;
            }
            _lastContainer.RemoveChild(_last, mode);
            _last = null;
            if (_snapshot.Children.Count == 0)
                return;
            // The last child of the snapshot is the most recently frozen view. It is moved back
            // without deinitialization and becomes the live view.
            var previous = _snapshot.Children[_snapshot.Children.Count - 1];
            _snapshot.RemoveChild(previous, ComponentRemoveMode.None);
            _snapshot.Invalidate();
            _textureStates.Visible = _snapshot.Children.Count > 0;
            _last = previous;
            _lastContainer.AddChild(previous);
        }
    }
}
