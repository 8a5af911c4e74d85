/*
 * Gates each spin on the composite total bet: a spin goes ahead during free spins or when the
 * validator accepts the bet. Otherwise the component raises out-of-coins and disables the bottom
 * panel and the cheat area. It then awaits the low-balance popup and enables both again. The
 * feature managers updater is only stored in the dge field here.
 */
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    [System.Obsolete("use GameStateMachineWithFeatureManagerComponent instead")]
    public class DataDrivenStateMachineWithValidatorComponent : DataDrivenGameStateMachineComponent
    {
        protected readonly IFeatureManagersUpdater dge;
        private readonly ICompositeTotalBetValidator _compositeTotalBetValidator;
        private readonly ICompositeTotalBetShowLowBalancePopup _compositeTotalBetShowLowBalancePopup;
        private bool _detectStartMinigameOnEverySpin;

        public DataDrivenStateMachineWithValidatorComponent(
            Machines.Slots.Components.ServiceComponentsHolder serviceComponentsHolder, IAnalyzeResponse featureBuilderComponent,
            ICompositeTotalBetValidator compositeTotalBetValidator, ICompositeTotalBetShowLowBalancePopup compositeTotalBetShowLowBalancePopup,
            ICommandFactory commandFactory, IFeatureManagersUpdater featureManagersUpdater, FeatureManagerComponent featureManagerComponent)
            : base(serviceComponentsHolder, featureBuilderComponent, commandFactory, featureManagerComponent)
        {
            _compositeTotalBetValidator = compositeTotalBetValidator;
            _compositeTotalBetShowLowBalancePopup = compositeTotalBetShowLowBalancePopup;
            dge = featureManagersUpdater;
        }


        protected override async void DoSpin()
        {
            // Free spins are never validated, so a failing bet check cannot block them.
            bool posibleSpin = GameEnvironment.SlotState.IsFreespins || _compositeTotalBetValidator.IsValid();

            if (posibleSpin)
            {
                base.DoSpin();
            }
            else
            {
                _machinesEventAggregator.OutOfCoins.Raise();
                _machinesEventAggregator.DisableBottomPanel.Raise();
                _machinesEventAggregator.DisableCheatArea.Raise();

                // DoSpin returns to its caller at this await, and the panel and cheat area are
                // enabled again only once the popup task finishes.
                await _compositeTotalBetShowLowBalancePopup.ShowPopup();

                _machinesEventAggregator.EnableBottomPanel.Raise();
                _machinesEventAggregator.EnableChaetArea.Raise();
            }
        }
    }
}
