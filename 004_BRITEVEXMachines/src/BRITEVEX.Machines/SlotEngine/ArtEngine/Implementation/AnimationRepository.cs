/*
 * Bundles a disposal cancellation token with a popup configuration map keyed by scene node, so
 * animation code can share both.
 */
using System.Collections.Generic;
using System.Threading;
using Evtero.Scene.V3;
using BRITEVEX.Machines.SlotEngine.Managers;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation
{
    public class AnimationRepository
    {
        public CancellationToken DisposeToken;
        public Dictionary<AbstractNode, ConfigPopup> PopupCollection = new Dictionary<AbstractNode, ConfigPopup>();

        /// <summary>
        /// Leaves DisposeToken as the default token, which never cancels.
        /// </summary>
        public AnimationRepository()
        {
        }

        public AnimationRepository(CancellationToken disposeToken)
        {
            DisposeToken = disposeToken;
        }
    }
}
