/*
 * Creates the game's respins animation builder once, at component initialization, and exposes it
 * to other components.
 */
namespace BRITEVEX.Machines.Slots.RespinsSlot
{
    abstract class RespinsAnimationBuilderComponent : BRITEVEX.Machines.Slots.Components.SlotComponentBase
    {
        protected abstract IRespinsAnimationBuilder CreateBuilder();

        /// <summary>
        /// Stays null until OnInitialize has run.
        /// </summary>
        public IRespinsAnimationBuilder RespinsAnimationBuilder { get; private set; }

        protected override void OnInitialize()
        {
            RespinsAnimationBuilder = CreateBuilder();
        }
    }
}
