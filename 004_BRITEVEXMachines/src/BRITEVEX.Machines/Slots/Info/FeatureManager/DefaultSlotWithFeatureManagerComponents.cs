/*
 * Turns the data-driven feature-bet component set into a feature-manager set. It replaces the
 * validating state machine with a feature-manager state machine and drops the end-bonus composite
 * response handler. It re-registers BonusComponent as the IIgnoreBonusGame implementation, swaps
 * the slot state component, adds a minigame component and the default reel engine. Finally it
 * configures the N-in-row popup not to show during free spins.
 */
namespace BRITEVEX.Machines.Slots.Info.FeatureManager
{
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.Composite;
    using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
    using BRITEVEX.Machines.Slots.Components.Infra;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
    using BRITEVEX.Machines.Slots.Games.Common;
    using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component;
    using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.FeatureManager;
    using BRITEVEX.Machines.Slots.Games.Common.SlotState;
    using BRITEVEX.Machines.Slots.Info.FeatureBet;

    internal class DefaultSlotWithFeatureManagerComponents : DataDrivenDefaultSlotWithFeatureBetComponents
    {
        public DefaultSlotWithFeatureManagerComponents(ComponentFactory controllerContext, SlotContext slotContext = null) :
            base(controllerContext, slotContext)
        {
        }


        protected override void Register()
        {
            base.Register();

            // The state machine being replaced is the one installed by
            // DataDrivenDefaultSlotWithFeatureBetComponents.Register, which runs in base.Register.
            this.Replace<DataDrivenStateMachineWithValidatorComponent, GameStateMachineWithFeatureManagerComponent>(false);
            this.Remove<EndBonusCompositeResponseEventHandler>();
            // Whatever was registered as IIgnoreBonusGame is removed first, so BonusComponent
            // becomes the component registered under that contract.
            this.Remove<IIgnoreBonusGame>();
            this.AppendAs<BonusComponent, IIgnoreBonusGame>();
            // Remove and Append are used here instead of Replace, so the new slot state component
            // is added at the end of the list.
            this.Remove<SlotStateComponent>();
            this.Append<DefaultSlotStateComponent>();
            this.Append<MinigameComponent>();

            this.Replace<ReelEngineComponent, DefaultReelEngineComponent>();
            this.InnerConfigure();
        }


        private void InnerConfigure()
        {
            this.Configure<NInRowPopupComponent>(c =>
            {
                c.ShowDuringFreeSpins = false;
            });
        }
    }
}
