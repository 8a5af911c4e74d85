/*
 * Exposes a lookup that fills an out map from string keys to scene container nodes and returns a
 * bool reporting whether it did.
 */
using BRITEVEX.Contracts.Common;

namespace BRITEVEX.Contracts.Arena
{
    public interface IFaceliftTopPanelIndicationsMap
    {
        bool TryGetIndicationsMap(out System.Collections.Generic.IDictionary<string, Evtero.Scene.V3.ContainerNode> map);
    }
}
