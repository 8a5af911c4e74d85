using ContentSystem.Resources;
using Evtero.Content;
using Evtero.Scene.V3;

namespace ContentSystem.Scenes
{
    // Gives the root node of a scene file. There is no Evtero scene reader yet: the scene is the node
    // the scene's folder's content manager hands out for the file's name.
    public class SceneFactory
    {
        private readonly ResourceFactory _resourceFactory;

        public SceneFactory(ResourceFactory resourceFactory)
        {
            _resourceFactory = resourceFactory;
        }

        public T CreateAndInitialize<T>(string path) where T : AbstractNode
        {
            var node = _resourceFactory.Load<AbstractNode>(path);
            if (node == null)
                throw new ContentException(string.Format("Scene \"{0}\" not found", path));
            return (T)node;
        }

        public ContainerNode CreateScene(string path, out IHierarchicContentManager contentManager)
        {
            contentManager = _resourceFactory.GetContentManager(path);
            return CreateAndInitialize<ContainerNode>(path);
        }
    }
}
