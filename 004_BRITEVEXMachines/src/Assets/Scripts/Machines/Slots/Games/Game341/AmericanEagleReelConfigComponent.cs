/*
 * After the base component sets up the reel config, it replaces that config with an
 * AmericanEagleReelConfig wrapping it, so later readers get the custom stop easing.
 */
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    internal class AmericanEagleReelConfigComponent : SymbolReelConfigComponent
    {
        protected override void OnInitialize()
        {
            base.OnInitialize();

            GameEnvironment.ReelConfig = new AmericanEagleReelConfig(GameEnvironment.ReelConfig);
        }
    }
}
