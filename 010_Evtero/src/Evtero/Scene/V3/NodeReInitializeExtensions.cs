namespace Evtero.Scene.V3
{
    public static class NodeReInitializeExtensions
    {
        /// <summary>
        /// Initializes the node anew: deinitialized when it was initialized, then initialized, so it takes up what was
        /// given to it since (a streaming video node its newly assigned stream).
        /// </summary>
        public static void ReInitialize(this AbstractNode node)
        {
            if (node.IsInitialized)
                node.Deinitialize();
            node.Initialize();
        }
    }
}
