/*
 * During initialization, builds the sunshine.object scene resource through the resource manager
 * and ignores the returned object.
 */
using Evtero.Scene;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsSunshineObjectComponent : SlotComponentBase
    {
        protected override void OnInitialize()
        {
            ResourceManager.Build<SceneObject>("sunshine.object");
        }
    }
}
