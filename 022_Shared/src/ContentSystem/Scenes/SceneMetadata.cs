namespace ContentSystem.Scenes
{
    // Where a view's scene lies and in which scene format, as its resource attribute names them.
    public class SceneMetadata
    {
        public SceneMetadata(string path, SceneVersion version)
        {
            Path = path;
            Version = version;
        }

        public string Path { get; private set; }

        public SceneVersion Version { get; private set; }
    }
}
