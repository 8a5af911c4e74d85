/*
 * Runs the shared out-of-coins flow and leaves only the popup step to subclasses. ProcessCommand
 * first raises an event that says whether the real balance still covers the minimum bet. It then
 * decides whether to show popups, using a once-per-session flag kept in IPlayOnLowBetService.
 * Unless the parent controller was stopped, it always finishes by running
 * GetCoinsForMinBetCommand. The service instance carries the session flag between runs, so
 * repeated calls behave differently over a session.
 */
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.PlayOnLowBet.Params;
using BRITEVEX.Machines.PlayOnLowBet.Service;

namespace BRITEVEX.Machines.PlayOnLowBet.Command
{
    /// <summary>
    /// Subclasses supply ShowPopups; CommandFactory and BalanceProvider are protected so those
    /// overrides can start follow-up commands and read the balance.
    /// </summary>
    public abstract class BaseRunOutOfCoinsFlowCommand : EventBusCommand<OutOfCoinsFlowParams>
    {
        protected readonly ICommandFactory CommandFactory;
        protected readonly IBalanceProvider BalanceProvider;

        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly IPlayOnLowBetService _playOnLowBetService;

        protected abstract Task ShowPopups(OutOfCoinsFlowParams parameters);

        protected BaseRunOutOfCoinsFlowCommand(
            ResponseWithTopic responseWithTopic,
            IEventBusService busService,
            ICommandFactory commandFactory,
            IBalanceProvider balanceProvider,
            MachinesEventAggregator machinesEventAggregator,
            IPlayOnLowBetService playOnLowBetService)
            : base(responseWithTopic, busService)
        {
            CommandFactory = commandFactory;
            BalanceProvider = balanceProvider;
            _machinesEventAggregator = machinesEventAggregator;
            _playOnLowBetService = playOnLowBetService;
        }

        protected override async Task ProcessCommand(OutOfCoinsFlowParams parameters)
        {
            // Result starts false and is not set again in this method.
            Result = false;
            // Raised on every run, before the popup decision. OutOfCoins fires when the real
            // balance still covers MinBet; BalanceTooLow fires when it does not.
            RaiseOutOfCoinsEvent(parameters.MinBet);

            // For example, with MinBet 1000 and RealBalance 500, the first run shows popups and
            // sets the session flag. A second run with the same numbers skips the popups and goes
            // straight to GetCoinsForMinBetCommand.
            if (ShouldLaunchFlow(parameters.MinBet))
            {
                // The flag is set only when the balance is short, so runs where the balance covers
                // the bet keep showing popups.
                if (!HasEnoughForMinBet(parameters.MinBet))
                    _playOnLowBetService.RunOutOfMoneyShown();

                await ShowPopups(parameters);
            }

            // A cancelled parent controller ends the flow here, so no coins are requested after
            // the popups are stopped.
            if (parameters.ParentController.StopToken.IsCancellationRequested)
                return;

            await CommandFactory.Get<GetCoinsForMinBetCommand>().Execute(
                parameters.ParentController,
                parameters.MinBet);
        }

        private void RaiseOutOfCoinsEvent(double minBet)
        {
            if (HasEnoughForMinBet(minBet))
                _machinesEventAggregator.OutOfCoins.Raise();
            else
                _machinesEventAggregator.BalanceTooLow.Raise();
        }

        private bool HasEnoughForMinBet(double minBet)
        {
            return BalanceProvider.Balance.RealBalance >= minBet;
        }

        private bool ShouldLaunchFlow(double minBet)
        {
            // Launches when the short-balance popups have not been shown yet this session, or
            // whenever the real balance covers the bet, whatever the flag says.
            return !_playOnLowBetService.IsRunOutMoneyShownThisSession || HasEnoughForMinBet(minBet);
        }
    }
}
