/*
 * Lookup of content nodes by key: Get returns a node with a reference taken, and Unload unloads
 * the node's content.
 */
using System;

namespace ContentSystem
{
    public interface IContentProvider : IDisposable
    {
        bool Contains(string key);

        ContentNode Get(string key);

        void Unload(string key);
    }
}
