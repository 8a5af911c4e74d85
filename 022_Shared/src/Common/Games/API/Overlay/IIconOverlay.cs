/*
 * An overlay names the components it needs and initializes from a name-to-container map.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;

namespace BRITEVEX.Games.API.Overlay
{
    public interface IIconOverlay
    {
        string[] GetNeededComponentNames();
        void Initialize(Dictionary<string, ContainerNode> components);
    }
}
