using System.Collections.Generic;
using Evtero.Components;

namespace Evtero.Scene.V3
{
    /// <summary>
    /// A view's content put behind a SnapshotBackNode for a while (ContainerNode.WrapWithSnapshotBack): what the view
    /// held moves into one container, the snapshot node's first view, and the wrapper hangs in the view in its place.
    /// Views added over it (AddView) are live while the content behind them is shown as a snapshot; Unwrap gives
    /// the content back to the view as it was and takes the wrapper away.
    /// </summary>
    public class SnapshotBackWrapperNode : ContainerNode
    {
        private readonly ContainerNode _view;
        private readonly ContainerNode _content;
        private readonly SnapshotBackNode _snapshotBackNode;
        private bool _unwrapped;

        public SnapshotBackWrapperNode(Game game, ContainerNode view) : base(game)
        {
            _view = view;
            _content = new ContainerNode(game);
            _snapshotBackNode = new SnapshotBackNode(game);

            var children = new List<AbstractNode>(view.Children);
            foreach (var child in children)
            {
                view.RemoveChild(child, ComponentRemoveMode.None);
                _content.AddChild(child);
            }

            _snapshotBackNode.AddView(_content);
            AddChild(_snapshotBackNode);
            view.AddChild(this);
        }

        public SnapshotBackNode SnapshotBackNode
        {
            get { return _snapshotBackNode; }
        }

        /// <summary>The view wrapped.</summary>
        public ContainerNode View
        {
            get { return _view; }
        }

        public void AddView(AbstractNode view)
        {
            _snapshotBackNode.AddView(view);
        }

        public void RemoveView(AbstractNode view)
        {
            _snapshotBackNode.RemoveView(view, ComponentRemoveMode.Deinitialize);
        }

        /// <summary>Gives the wrapped content back to the view and takes the wrapper away (with any view still over the content).</summary>
        public void Unwrap()
        {
            if (_unwrapped)
                return;
            _unwrapped = true;

            _snapshotBackNode.RemoveView(_content, ComponentRemoveMode.None);

            var children = new List<AbstractNode>(_content.Children);
            foreach (var child in children)
            {
                _content.RemoveChild(child, ComponentRemoveMode.None);
                _view.AddChild(child);
            }

            if (Parent != null)
                Parent.RemoveChild(this, ComponentRemoveMode.Dispose);
            else
                Dispose();
        }
    }
}
