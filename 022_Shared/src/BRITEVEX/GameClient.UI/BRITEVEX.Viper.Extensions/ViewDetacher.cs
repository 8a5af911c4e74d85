using System;
using Evtero.Scene.V3;

namespace BRITEVEX.Viper.Extensions
{
    /// <summary>
    /// Links a view's node to its parent for the rest of its life: when the node is disposed, it leaves the
    /// container it was hung in (ViewUtilities.CreateView hangs the views it makes so), so a closed view
    /// does not stay in the tree as a disposed child.
    /// </summary>
    public static class ViewDetacher
    {
        public static void LinkTo(AbstractNode node)
        {
            if (node == null)
                throw new ArgumentNullException(nameof(node));
            node.AddOwnership(new Link(node));
        }

        private sealed class Link : IDisposable
        {
            private AbstractNode _node;

            public Link(AbstractNode node)
            {
                _node = node;
            }

            public void Dispose()
            {
                var node = _node;
                _node = null;
                if (node != null && node.Parent != null)
                    ViewUtilities.DetachFromParent(node);
            }
        }
    }
}
