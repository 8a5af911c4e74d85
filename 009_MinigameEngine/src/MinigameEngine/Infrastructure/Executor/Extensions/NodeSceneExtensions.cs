using Evtero.Scene.V3;

namespace MinigameEngine.Infrastructure.Executor.Extensions
{
    /// <summary>SceneExtensions' scene calls for V3 nodes: the child is added on the game thread.</summary>
    public static class NodeSceneExtensions
    {
        public static void AddSceneAsChild(this ContainerNode parent, AbstractNode child)
        {
            parent.Game.Platform.GameThreadEnvironment.SynchronizationContext.Send(
                e => { parent.AddChild(child); }, null);
        }
    }
}
