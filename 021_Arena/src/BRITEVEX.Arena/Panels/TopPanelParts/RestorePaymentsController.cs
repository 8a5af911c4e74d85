/*
 * Applies purchases that PaymentRecoverMonitor still holds as pending, and replays the lucky
 * bonus, crediting the session balance as each one is confirmed. Recovery stays off until
 * RunPurchaseRecovery is called once. After that, each OnStart reruns it and each
 * PurchaseRecovered event is processed as it arrives. Both paths pass through one single-slot
 * semaphore, so infos are handled one at a time. The lucky bonus replay has its own semaphore.
 * Waits on either semaphore are cancelled by StopToken, so a stopped controller drops queued work
 * instead of running it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Nito.AsyncEx;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.LuckySpin;
using BRITEVEX.Shared.Panels;
using BRITEVEX.Shared.Payments.Service;
using XLog;

namespace BRITEVEX.Arena.Panels.TopPanelParts
{
    using PaymentPageType = BRITEVEX.Shared.Payments.Model.PaymentPageType;
    using IPiggyBankService = BRITEVEX.Shared.PiggyBank.Service.IPiggyBankService;
    using ApplicationState = BRITEVEX.Shared.Analytics.EventStreaming.Events.ApplicationState;

    public class RestorePaymentsController : ControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RestorePaymentsController");

        /// <summary>
        /// Count 1 makes this a mutex shared by the startup loop and the PurchaseRecovered handler,
        /// so two recovered infos never credit the balance at the same time.
        /// </summary>
        private readonly AsyncSemaphore _paymentRecoverySemaphore = new AsyncSemaphore(1);
        /// <summary>
        /// Separate gate for the lucky bonus replay, which both RunPurchaseRecovery and a
        /// ReplayBonus info can trigger; it keeps the command from running twice at once.
        /// </summary>
        private readonly AsyncSemaphore _replayLuckySpinSemaphore = new AsyncSemaphore(1);

        private readonly PaymentRecoverMonitor _paymentRecoverMonitor;
        private readonly GameSession _gameSession;
        private readonly BalanceUpdater _balanceUpdater;
        private readonly Lazy<IPiggyBankService> _piggyBankService;
        private readonly ICommandFactory _commandFactory;

        /// <summary>
        /// False until RunPurchaseRecovery first runs; it gates both the rerun in OnStart and the
        /// event handler.
        /// </summary>
        private bool _paymentRestoreAllowed;

        public RestorePaymentsController(PaymentRecoverMonitor paymentRecoverMonitor, GameSession gameSession,
            BalanceUpdater balanceUpdater, Lazy<IPiggyBankService> piggyBankService, ICommandFactory commandFactory)
        {
            _paymentRecoverMonitor = paymentRecoverMonitor;
            _gameSession = gameSession;
            _balanceUpdater = balanceUpdater;
            _piggyBankService = piggyBankService;
            _commandFactory = commandFactory;
        }

        public ApplicationState PanelApplicationState { get; set; } = ApplicationState.Lobby;

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override async void OnStart()
        {
            // The handler is attached before the catch-up run, so infos reported while that run
            // awaits wait on the semaphore instead of being missed.
            _paymentRecoverMonitor.PurchaseRecovered += OnPurchaseRecovered;
            if (_paymentRestoreAllowed)
            {
                await RunPurchaseRecovery();
            }
        }

        protected override void OnStop()
        {
            _paymentRecoverMonitor.PurchaseRecovered -= OnPurchaseRecovered;
        }

        protected override void OnDispose()
        {
        }

        public async Task RunPurchaseRecovery()
        {
            // Set first, so that later starts and events also process infos.
            _paymentRestoreAllowed = true;

            // ToArray takes a snapshot, so the loop is unaffected if the monitor's collection
            // changes while a step is awaited.
            var paymentRecoverInfos = _paymentRecoverMonitor.PaymentRecoverInfos.ToArray();
            foreach (var paymentRecoverInfo in paymentRecoverInfos)
            {
                await ProcessPaymentRecoverInfoSuccessively(paymentRecoverInfo);
            }
            // Runs after the loop even when no ReplayBonus info was pending, so a bonus replay is
            // always attempted.
            await ReplayLuckyBonus();
        }

        private async void OnPurchaseRecovered(PaymentRecoverInfo paymentRecoverInfo)
        {
            if (_paymentRestoreAllowed)
            {
                await ProcessPaymentRecoverInfoSuccessively(paymentRecoverInfo);
            }
        }

        private async Task ProcessPaymentRecoverInfoSuccessively(PaymentRecoverInfo paymentRecoverInfo)
        {
            try
            {
                // If StopToken is cancelled during the wait, the info is skipped, and nothing is
                // released because the slot was never taken.
                await _paymentRecoverySemaphore.WaitAsync(StopToken);
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Feature | LogCategory.Payments, "Cancel payment recovery");
                return;
            }

            try
            {
                await ProcessPaymentRecoverInfo(paymentRecoverInfo);
            }
            finally
            {
                // Released in finally, so an info that throws doesn't block every later one.
                _paymentRecoverySemaphore.Release();
            }
        }

        private async Task ProcessPaymentRecoverInfo(PaymentRecoverInfo paymentRecoverInfo)
        {
            var status = paymentRecoverInfo.Status;
            // The first switch filters types: the two grind types return untouched, with no Handle
            // and no log, and ReplayBonus is handled and then replayed through the bonus gate.
            switch ((PaymentPageType)status.paymentPageTypeId)
            {
                case PaymentPageType.GrindPackage:
                case PaymentPageType.UltimateGrind:
                    return;
                case PaymentPageType.ReplayBonus:
                    _paymentRecoverMonitor.Handle(paymentRecoverInfo);
                    await ReplayLuckyBonus();
                    return;
            }

            Log.Info(LogCategory.Feature | LogCategory.Payments,
                $"Recovered purchase of page {status.paymentPageTypeId} confirmed, cost {status.cost}");

            // Only Coins and Piggy credit anything; any other page type is logged but neither
            // handled nor credited. Coins sets the absolute currentBalance, while Piggy adds the
            // coinsAdded delta: a balance of 1000 with coinsAdded 250 becomes 1250, and then the
            // piggy bank is refreshed.
            switch ((PaymentPageType)status.paymentPageTypeId)
            {
                case PaymentPageType.Coins:
                    _paymentRecoverMonitor.Handle(paymentRecoverInfo);
                    _balanceUpdater.UpdateBalance(status.purchaseSpecificInfo.currentBalance);
                    break;
                case PaymentPageType.Piggy:
                    _paymentRecoverMonitor.Handle(paymentRecoverInfo);
                    _gameSession.Balance += status.purchaseSpecificInfo.coinsAdded;
                    await _piggyBankService.Value.RefreshPiggyBank();
                    break;
            }
        }

        private async Task ReplayLuckyBonus()
        {
            try
            {
                await _replayLuckySpinSemaphore.WaitAsync(StopToken);
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Feature, "Cancel replay lucky bonus");
                return;
            }

            try
            {
                // When the controller is no longer alive the command is skipped, but the gate is
                // still released.
                if (IsControllerAlive)
                {
                    var result = await _commandFactory.Get<OpenLuckySpinCommand>()
                        .Execute(this, true, PanelApplicationState, 0, string.Empty, null, null);
                    // Amount is added only when the bonus was not already collected; for example,
                    // a balance of 1000 plus an Amount of 300 gives 1300.
                    if (!result.AlreadyCollected)
                    {
                        _gameSession.Balance += result.Amount;
                    }
                }
            }
            finally
            {
                _replayLuckySpinSemaphore.Release();
            }
        }
    }
}
