namespace ContentSystem
{
    // Hands out content folders by key; each Get is a retain the caller releases by disposing it.
    public interface IContentProvider
    {
        bool Contains(string key);

        ContentNode Get(string key);

        void Unload(string key);
    }
}
