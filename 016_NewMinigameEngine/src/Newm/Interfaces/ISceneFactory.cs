using Evtero.Scene.V3;

namespace NewMinigameEngine.Core
{
    /// <summary>
    /// Where a mini game of the V3 scenes gets its scenes: the built, initialized scene of that path (the V3 counterpart
    /// of ISceneProvider, which builds the older SceneObject scenes).
    /// </summary>
    public interface ISceneFactory
    {
        AbstractNode Create(string path);
    }
}
