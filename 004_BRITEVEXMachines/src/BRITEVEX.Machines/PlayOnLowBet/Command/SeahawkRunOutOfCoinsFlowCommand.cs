/*
 * Out-of-coins flow variant that always shows the Seahawk balance-check controller. It passes the
 * minimum and total bets to the controller as parameters, then awaits it in the parameters'
 * lifetime scope under a child view context. Afterwards it sets Result from the parameters'
 * IsNeedChangeBet.
 */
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

namespace BRITEVEX.Machines.PlayOnLowBet.Command
{
    public class SeahawkRunOutOfCoinsFlowCommand : BaseRunOutOfCoinsFlowCommand
    {
        private readonly IControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly ILifetimeScope _scope;

        public SeahawkRunOutOfCoinsFlowCommand(ResponseWithTopic responseWithTopic,
            IEventBusService busService, IPlayOnLowBetService playOnLowBetService, IBalanceProvider balanceProvider,
            MachinesEventAggregator machinesEventAggregator, ICommandFactory commandFactory,
            IControllerFactory controllerFactory, IOverlayFactory overlayFactory, ILifetimeScope scope)
            : base(responseWithTopic, busService, commandFactory, balanceProvider, machinesEventAggregator,
                playOnLowBetService)
        {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _scope = scope;
        }

        protected override async Task ShowPopups(OutOfCoinsFlowParams parameters)
        {
            // The parameters object is built once and handed to the controller through the
            // configure callback; the same variable is read again for Result.
            var controllerParameters = new BalanceCheckSeahawkController.Parameters
            {
                MinTotalBet = parameters.MinBet,
                TotalBet = parameters.TotalBet,
            };
            var parentController = parameters.ParentController;
            var scope = parameters.Scope;
            // Bound to the parent's stop token and disposed when the method returns.
            using var viewContext = parentController.ViewContext.CreateChild(parentController.StopToken);

            await parentController.CreateAndAddControllerWithScope<BalanceCheckSeahawkController,BalanceCheckResult>(
                _controllerFactory,
                _overlayFactory,
                scope,
                c => { c.SetParameters(controllerParameters); },
                viewContext: viewContext);

            // Read only after the controller's task has been awaited, so it reflects the value
            // held in controllerParameters once the popup flow has finished.
            Result = controllerParameters.IsNeedChangeBet;
        }
    }
}
