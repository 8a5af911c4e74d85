using System;

namespace ContentSystem
{
    // Hands out content folders by key; each Get is a retain the caller releases by disposing it. Disposing the
    // provider lets go of the content it holds.
    public interface IContentProvider : IDisposable
    {
        bool Contains(string key);

        ContentNode Get(string key);

        void Unload(string key);
    }
}
