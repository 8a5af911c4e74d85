/*
 * Supplies the popup step of the out-of-coins flow for machines with a composite total bet. It
 * shows a not-enough-coins overlay. If the player picks buying coins, it opens the payment page.
 * Otherwise it offers the piggy bank purchase, and if that does not succeed, it lowers the total
 * bet through the bet services resolved from the request's lifetime scope.
 */
using System.Threading.Tasks;
using Autofac;
using EventBus;
using EventBus.Extensions.Commands;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.PlayOnLowBet.Params;
using BRITEVEX.Machines.PlayOnLowBet.Service;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.UI.Popups.OutOfCoins;
using BRITEVEX.PiggyBank.API.Command;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.PlayOnLowBet.Command
{
    public class CompositeBetRunOutOfCoinsFlowCommand : BaseRunOutOfCoinsFlowCommand
    {
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;

        public CompositeBetRunOutOfCoinsFlowCommand(
            ResponseWithTopic responseWithTopic,
            IEventBusService busService,
            ICommandFactory commandFactory,
            IBalanceProvider balanceProvider,
            MachinesEventAggregator machinesEventAggregator,
            IPlayOnLowBetService playOnLowBetService,
            UIFactory uiFactory,
            IOverlayFactory overlayFactory)
            : base(responseWithTopic, busService, commandFactory, balanceProvider,
                machinesEventAggregator, playOnLowBetService)
        {
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
        }

        protected override async Task ShowPopups(OutOfCoinsFlowParams parameters)
        {
            var controller = parameters.ParentController;
            // The bet services are resolved from the scope in the parameters, so they belong to
            // the current machine's scope and not to this command's.
            var betManager = parameters.Scope.Resolve<BetManager>();

            var betCalculator = parameters.Scope.Resolve<BetCalculator>();
            var compositeTotalBet = parameters.Scope.Resolve<ICompositeTotalBet>();
            // The popup is tied to the controller's stop token, so stopping the controller also
            // ends the popup.
            var result = await controller.CreateAndShowPopup<OutOfCoinsResult, AbstractNode>(
                _overlayFactory,
                () => _uiFactory.CreateAndInitialize<NotEnoughCoinsPopup>(),
                stopToken: controller.StopToken);

            if (controller.StopToken.IsCancellationRequested)
                return;

            // Only a completed popup whose result is BuyCoins opens the payment page. Every other
            // outcome, such as another result or a popup that did not complete, goes to the piggy
            // bank branch.
            if (result.IsCompleted && result.Result == OutOfCoinsResult.BuyCoins)
                await CommandFactory.Get<IOpenPaymentPageCommand>().Execute(controller, TransactionSourceType.OutOfCoins, PaymentPageTabs.Buy);
            else
            {
                var success = await CommandFactory.Get<IBuyBreakPiggyBankCommand>()
                    .Execute(controller, showCongrats: true, showGoToMachine: true, sourceType: TransactionSourceType.OutOfCoinsBiddClub);

                // When the piggy bank command reports failure, the total bet is lowered so the
                // player can keep spinning.
                if (!success)
                {
                    // This compares against DisplayBalance, while the base class checks
                    // RealBalance. If MinBet is above it, the bet drops to the minimum total bet;
                    // otherwise it steps down one level from the current total bet.
                    if (parameters.MinBet > BalanceProvider.Balance.DisplayBalance)
                        betCalculator.DecreaseTotalBetTo(betManager.MinTotalBet);
                    else
                        betCalculator.DecreaseTotalBetTo(compositeTotalBet.GetLowerTotalBet(betManager.TotalBet));
                }
            }
        }
    }
}
