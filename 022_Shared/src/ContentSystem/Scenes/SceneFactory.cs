/*
 * Loads scene nodes through a ResourceFactory and casts them to the requested node type. LoadScene
 * is the one virtual hook. It returns the node and the path it was actually loaded from, and
 * CreateScene uses that resolved path to return the matching content manager along with the scene.
 * A null scene raises ContentException, and a node of the wrong type fails in the cast.
 */
using ContentSystem.Resources;
using Evtero.Content;
using Evtero.Scene.V3;

namespace ContentSystem.Scenes
{
    public class SceneFactory
    {
        private readonly ResourceFactory _resourceFactory;

        public SceneFactory(ResourceFactory resourceFactory)
        {
            _resourceFactory = resourceFactory;
        }

        protected ResourceFactory ResourceFactory
        {
            get { return _resourceFactory; }
        }

        public T CreateAndInitialize<T>(string path) where T : AbstractNode
        {
            string resolvedPath;
            var node = LoadScene(path, out resolvedPath);
            if (node == null)
                throw new ContentException(string.Format("Scene \"{0}\" not found", path));
            return (T)node;
        }

        public ContainerNode CreateScene(string path, out IHierarchicContentManager contentManager)
        {
            string resolvedPath;
            var node = LoadScene(path, out resolvedPath);
            if (node == null)
                throw new ContentException(string.Format("Scene \"{0}\" not found", path));
            // Using resolvedPath instead of path matters when a subclass loaded the scene from
            // another candidate, so the manager matches the scene's real folder.
            contentManager = _resourceFactory.GetContentManager(resolvedPath);
            return (ContainerNode)node;
        }

        protected virtual AbstractNode LoadScene(string path, out string resolvedPath)
        {
            resolvedPath = path;
            return _resourceFactory.Load<AbstractNode>(path);
        }
    }
}
