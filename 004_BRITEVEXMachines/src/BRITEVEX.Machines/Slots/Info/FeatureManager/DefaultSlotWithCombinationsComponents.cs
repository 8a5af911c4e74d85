/*
 * Builds on the feature-manager component set. It swaps the free spins background for a fixed one
 * and replaces the N-in-row popup with an X-in-row popup. The X-in-row popup is configured to stay
 * hidden during free spins, and the mega win popup is given a factory that creates X-in-row popups
 * in this scope.
 */
namespace BRITEVEX.Machines.Slots.Info.FeatureManager
{
    using System;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.Infra;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
    using BRITEVEX.Machines.Slots.Games.Common.FixedFreeSpinsIndicator;

    internal class DefaultSlotWithCombinationsComponents : DefaultSlotWithFeatureManagerComponents
    {
        public DefaultSlotWithCombinationsComponents(ComponentFactory controllerContext, SlotContext slotContext = null) :
            base(controllerContext, slotContext)
        {
        }


        protected override void Register()
        {
            base.Register();
            
            this.Replace<FreeSpinsBackgroundComponent, FixedFreeSpinsBackgroundComponent>(false);
            this.Remove<NInRowPopupComponent>();
            this.Append<XInRowPopupComponent>();
            // Runs after the swaps above, so the configuration applies to the component set they
            // leave.
            this.InnerConfigure();
        }


        private void InnerConfigure()
        {
            this.Configure<XInRowPopupComponent>(c =>
            {
                c.ShowDuringFreeSpins = false;
            });
            this.Configure<MegaWinPopupComponent>(c =>
            {
                // The factory is built with this.Scope, so the popups it creates come from this
                // component set's scope.
                c.SetXInRowPopupFactory(new XInRowPopupComponentFactory<XInRowPopupComponent>(this.Scope));
            });
        }
    }
}
