/*
 * Adds a child node by calling SynchronizationContext.Send on the game thread's context, which
 * blocks the caller until the add completes.
 */
using Evtero.Scene.V3;

namespace MinigameEngine.Infrastructure.Executor.Extensions
{
    public static class NodeSceneExtensions
    {
        public static void AddSceneAsChild(this ContainerNode parent, AbstractNode child)
        {
            parent.Game.Platform.GameThreadEnvironment.SynchronizationContext.Send(
                e => { parent.AddChild(child); }, null);
        }
    }
}
