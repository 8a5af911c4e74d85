/*
 * Overrides the icon resource path for this game with "icons/icons.object".
 */
using Evtero.GameConfigurations;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI.SlotPlatform;

namespace BRITEVEX.Machines.Slots.Games.Game12
{
    internal class OrientalSecretsIconModelComponent : IconModelComponent
    {
        public override string IconsPath
        {
            get
            {
                return "icons/icons.object";
            }
        }
    }
}
