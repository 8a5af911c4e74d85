/*
 * On initialization, looks up the "paytable_close" object among the game sounds. If it has any
 * components, the first one, cast to a sound scene object, is added as a child of the
 * environment's tickable object.
 */
using System.Linq;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Components
{
    internal class PaytableSoundModelComponent : SlotComponentBase
    {
        protected override void OnInitialize()
        {
            var paytableSound = GameEnvironment.Sounds.BFSearch<SceneObject>("paytable_close");
            if (paytableSound != null && paytableSound.Components.All.Any())
            {
                var sound = paytableSound.Components.All[0] as BaseSoundSceneObject;
                GameEnvironment.TickableObject.AddChild(sound);
            }
        }
    }
}
