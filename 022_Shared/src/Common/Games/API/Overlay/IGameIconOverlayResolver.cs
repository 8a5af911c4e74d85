/*
 * Returns the game icon overlays judged valid for a set of components registered by name.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;

#nullable enable
namespace BRITEVEX.Games.API.Overlay
{
    public interface IGameIconOverlayResolver
    {
        IGameIconOverlay[] GetValidOverlays(Dictionary<string, ContainerNode> registeredComponents); 
    }
}
