/*
 * Ties a node to a disposable link that detaches the node from its parent when the link is
 * disposed.
 */
using System;
using Evtero.Scene.V3;

namespace BRITEVEX.Viper.Extensions
{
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
                // Clearing the field first makes later Dispose calls do nothing, and a node with
                // no parent is left alone.
                _node = null;
                if (node != null && node.Parent != null)
                    ViewUtilities.DetachFromParent(node);
            }
        }
    }
}
