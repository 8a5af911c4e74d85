/*
 * Sets up the components for slot 31. It adds line buttons and a regular free-spin sound, removes
 * the default start-free-spin popup, and swaps in the game's own action-plan builder, five-in-row
 * popup and icon model, plus a render-target wild activator.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game31;

namespace BRITEVEX.Machines.Slots.Info {
    internal class SlotComponents31 : DefaultSlotComponents {
        public SlotComponents31(ComponentFactory controllerContext) : base(controllerContext) {}

        protected override void Configure() {
            Append(typeof(LineButtonsComponent));
            Append(typeof (FreeSpinsRegularSoundComponent));
            Replace(typeof (ActionPlanBuilderComponent), typeof (TexasBossActionPlanBuilderComponent));
            Replace(typeof(WildActivatorComponent), typeof(RenderTargetWildActivatorComponent));
            Replace(typeof (FiveInRowPopupComponent), typeof (TexasBossFiveInRowPopupComponent));
            Replace(typeof (IconModelComponent), typeof (MultiBonusIconModelComponent));
            Remove(typeof (DefaultStartFreespinPopupComponent));
        }
    }
}
