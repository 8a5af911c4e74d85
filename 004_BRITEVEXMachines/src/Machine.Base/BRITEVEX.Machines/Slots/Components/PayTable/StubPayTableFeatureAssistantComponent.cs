/*
 * Pay table assistant that never offers a feature pay table; with it, CustomPath stays empty and
 * components use their default popup scene.
 */
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.Slots.Components.Promotions;
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Components.PayTable.PayTableAssistant
{
    public class StubPayTableFeatureAssistantComponent : SlotComponentBase, IPayTableAssistant
    {               
        public bool IsFeaturePayTableAvailable()
        {
            return false;
        }

        public string GetPayTablePath()
        {
            return string.Empty;
        }
    }
}
