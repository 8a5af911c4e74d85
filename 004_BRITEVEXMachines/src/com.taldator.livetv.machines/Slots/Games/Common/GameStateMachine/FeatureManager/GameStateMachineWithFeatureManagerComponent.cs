/*
 * Single-engine game state machine component that keeps feature managers in step with spin
 * responses. Unlike the multi-engine variant, it takes the updater and the availability provider
 * directly and also passes the updater to its base. It activates the manageable feature on
 * construction. It updates the managers from the initial response on SlotStateInitEvent and from
 * each response before base analysis. It always builds an ExtendedGameStateMachine, with no
 * config-driven choice of variant.
 */
using System;
using System.Threading.Tasks;
using ReelsEngine.BaseGame.StateMachine;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using BRITEVEX.Analytics.MultiSession;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using Core.Controllers.Infra.Events;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Slots.Games.Common.MultiEngine;
using BRITEVEX.Machines.SlotEngine.Builders;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.IdleToBeginFreeSpins;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.FeatureManager
{
    public class GameStateMachineWithFeatureManagerComponent : DataDrivenStateMachineWithValidatorComponent
    {
        protected readonly IFeatureManagersUpdater FeatureManagersUpdater;
        protected readonly IFeatureAvailabilityByIdProvider FeatureAvailabilityByIdProvider;

        public GameStateMachineWithFeatureManagerComponent(ServiceComponentsHolder serviceComponentsHolder,
            IAnalyzeResponse featureBuilderComponent,
            IFeatureAvailabilityByIdProvider featureAvailabilityByIdProvider,
            IFeatureManagersUpdater featureManagersUpdater,
            IManageableFeatureProvider manageableFeatureProvider,
            ICompositeTotalBetValidator compositeTotalBetValidator,
            ICompositeTotalBetShowLowBalancePopup compositeTotalBetShowLowBalancePopup,
            ICommandFactory commandFactory,
            FeatureManagerComponent featureManagerComponent)
            : base(
                serviceComponentsHolder,
                featureBuilderComponent,
                compositeTotalBetValidator,
                compositeTotalBetShowLowBalancePopup,
                commandFactory,
                featureManagersUpdater,
                featureManagerComponent)
        {
            FeatureAvailabilityByIdProvider = featureAvailabilityByIdProvider;
            FeatureManagersUpdater = featureManagersUpdater;
            // Activation happens once for each component instance, during construction.
            manageableFeatureProvider.ActivateFeature();
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is SlotStateInitEvent slotStateInitEvent)
            {
                // Runs before base handling, so the base sees managers already updated from the
                // initial response.
                FeatureManagersUpdater.Update(slotStateInitEvent.CurrentResponse);
            }

            return base.HandleEvent(e);
        }

        protected override async Task AnalyzeResponseTrackMultisession(SpinResponseEx currentResponse)
        {
            // The managers are updated before the base analysis and multisession tracking run.
            FeatureManagersUpdater.Update(currentResponse);

            await base.AnalyzeResponseTrackMultisession(currentResponse);
        }

        protected override GameStateMachine<SpinResponseEx> CreateGameStateMachine()
        {
            // No factory delegate or config key is involved: the extended variant is built on
            // every call.
            return new ExtendedGameStateMachine<SpinResponseEx>(
                _game,
                GameEnvironment.RootScene.GetFramePulse(),
                this,
                FeatureAvailabilityByIdProvider);
        }
    }
}
