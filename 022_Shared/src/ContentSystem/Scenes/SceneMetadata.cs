/*
 * Pairs a scene path with its SceneVersion; both are set once in the constructor and cannot be
 * changed from outside.
 */
namespace ContentSystem.Scenes
{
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
