/*
 * Creates a scene node tree from a path string.
 */
using Evtero.Scene.V3;

namespace NewMinigameEngine.Core
{
    public interface ISceneFactory
    {
        AbstractNode Create(string path);
    }
}
