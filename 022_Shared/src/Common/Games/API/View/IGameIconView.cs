/*
 * Icon view that can be masked, hide its lock overlay at once, and expose its node.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Games.API.View
{
    public interface IGameIconView
    {
        void AddMask();
        void HideImmediatelyLockOverlay();
        AbstractNode GetIconNode();
    }
}
