/*
 * Inserts a SnapshotBackNode into an existing container. The container's original children are
 * moved into a content node that becomes the first view, and the wrapper becomes the container's
 * child. Later views are pushed and popped through the wrapper. Unwrap reverses the move once: the
 * original children go back to the container, and the wrapper is removed and disposed.
 */
using System.Collections.Generic;

namespace Evtero.Scene.V3
{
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

            // Copies the child list first, because removing children while iterating the live
            // collection would change it mid-loop.
            var children = new List<AbstractNode>(view.Children);
            foreach (var child in children)
            {
                view.RemoveChild(child, ComponentRemoveMode.None);
                _content.AddChild(child);
            }

            _snapshotBackNode.AddView(_content);
            AddChild(_snapshotBackNode);
            // After this, the wrapper is the container's only child, and the original children
            // live under _content.
            view.AddChild(this);
        }

        public SnapshotBackNode SnapshotBackNode
        {
            get { return _snapshotBackNode; }
        }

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

        public void Unwrap()
        {
            // Guards against running twice.
            if (_unwrapped)
                return;
            _unwrapped = true;

            // Removing _content with ComponentRemoveMode.None keeps its children initialized so
            // they can move back unchanged.
            _snapshotBackNode.RemoveView(_content, ComponentRemoveMode.None);

            var children = new List<AbstractNode>(_content.Children);
            foreach (var child in children)
            {
                _content.RemoveChild(child, ComponentRemoveMode.None);
                _view.AddChild(child);
            }

            // The wrapper is normally a child of the view, so it is removed and disposed there. A
            // detached wrapper disposes itself.
            if (Parent != null)
                Parent.RemoveChild(this, ComponentRemoveMode.Dispose);
            else
                Dispose();
        }
    }
}
