/*
 * Sets up the components for slot 300 on top of the base configuration. It swaps in additional
 * start-free-spin, action-plan, N-in-row popup and icon-model components, and adds infinite and
 * low-on-win free-spin sounds.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Game300;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Info
{
    using NInRowPopupComponent = BRITEVEX.Machines.Slots.Components.PopupsComponents.NInRowPopupComponent;

    class SlotComponents300 : DefaultSlotComponents
    {
        public SlotComponents300(ComponentFactory controllerContext)
            : base(controllerContext)
        {
        }

        protected override void Configure()
        {
            // Runs first so the replacements below act on the base component set.
            base.Configure();
            Replace(typeof (DefaultStartFreespinPopupComponent), typeof(AdditionalStartFreespinPopupComponent));
            Replace(typeof (ActionPlanBuilderComponent), typeof (DiamondsOfIndiaActionPlanBuilderComponent));
            Replace(typeof (FiveInRowPopupComponent), typeof (NInRowPopupComponent));
            Append(typeof (FreeSpinsInfiniteSoundComponent));
            Replace(typeof (IconModelComponent), typeof (DiamondsOfIndiaIconModelComponent));
            Append(typeof(FreeSpinsLowSoundOnWinComponent));
        }
    }
}
