/*
 * Restarts a node's lifecycle by deinitializing it first if it is already initialized, then
 * initializing it.
 */
namespace Evtero.Scene.V3
{
    public static class NodeReInitializeExtensions
    {
        public static void ReInitialize(this AbstractNode node)
        {
            if (node.IsInitialized)
                node.Deinitialize();
            node.Initialize();
        }
    }
}
