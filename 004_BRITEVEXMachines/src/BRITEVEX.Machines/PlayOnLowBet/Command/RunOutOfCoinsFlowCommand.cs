/*
 * Out-of-coins flow variant that picks one balance-check popup controller by segment flags. The
 * best-value popup is used when its flag is on, the piggy-only popup comes next, and the classic
 * popup is the fallback. Exactly one controller is created and awaited per call. It runs in the
 * parameters' lifetime scope under a child view context of the parent controller.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using EventBus;
using EventBus.Extensions.Commands;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Controllers.Popups;
using BRITEVEX.Machines.PlayOnLowBet.Params;
using BRITEVEX.Machines.PlayOnLowBet.Service;
using SM.Segmentation.API;

namespace BRITEVEX.Machines.PlayOnLowBet.Command
{
    public class RunOutOfCoinsFlowCommand : BaseRunOutOfCoinsFlowCommand
    {
        private readonly IFeatureProvider _featureProvider;
        private readonly IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;

        public RunOutOfCoinsFlowCommand(
            ResponseWithTopic responseWithTopic, 
            IEventBusService busService,
            IFeatureProvider featureProvider, 
            IControllerFactory controllerFactory,
            IOverlayFactory overlayFactory, ICommandFactory commandFactory, IBalanceProvider balanceProvider,
            MachinesEventAggregator machinesEventAggregator,
            IPlayOnLowBetService playOnLowBetService) :
            base(responseWithTopic, busService, commandFactory, balanceProvider, machinesEventAggregator, playOnLowBetService)
        {
            _featureProvider = featureProvider;
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
        }

        protected override async Task ShowPopups(OutOfCoinsFlowParams parameters)
        {
            var scope = parameters.Scope;
            var parentController = parameters.ParentController;
            // The child context is bound to the parent's stop token and is disposed when
            // ShowPopups returns, after the chosen controller's task has completed.
            using var viewContext = parentController.ViewContext.CreateChild(parentController.StopToken);
            // Checked first: when both popup flags are enabled, the best-value controller is used
            // and the piggy check never runs.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.BEST_VALUE_BALANCE_CHECK_POPUP))
            {
                await parentController.CreateAndAddControllerWithScope<BalanceCheckBestValueController, BalanceCheckResult>(
                    _controllerFactory, 
                    _overlayFactory,
                    scope, 
                    viewContext: viewContext);
                // Returning here keeps the later checks from opening a second popup.
                return;
            }
            if(_featureProvider.IsSegmentIdEnabled(GameFeature.BALANCE_CHECK_ONLY_PIGGY_POPUP))
            {
                await parentController.CreateAndAddControllerWithScope<BalanceCheckOnlyPiggyController, BalanceCheckResult>(
                    _controllerFactory, 
                    _overlayFactory,
                    scope, 
                    viewContext: viewContext);
                return;
            }

            // Reached only when neither popup flag is enabled.
            await parentController.CreateAndAddControllerWithScope<BalanceCheckClassicController, BalanceCheckResult>(
                _controllerFactory, 
                _overlayFactory,
                scope,
                viewContext: viewContext);
        }
    }
}
