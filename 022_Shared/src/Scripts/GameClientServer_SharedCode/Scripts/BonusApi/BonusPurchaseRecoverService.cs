/*
 * Recovers bonuses bought through payments that the payment monitor restored, then repeats server
 * checks while one reports a bonus needing recovery. Restored payments come either from the
 * monitor's stored list, walked by RunPurchasedBonusesRecovery, or from its PurchaseRecovered
 * event. Supported page types are handed back to the monitor and start CheckBonusRecoveryOneByOne.
 * That loop is serialized by a one-slot semaphore. It runs the handler registered for the reported
 * bonus type, or otherwise raises BonusRecovered. A feature flag chooses which server call reports
 * the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using Nito.AsyncEx;
using SYDENOR.Common.Logging;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.TimeBonus;
using BRITEVEX.Payments.API.Contracts.Monitors;
using BRITEVEX.Payments.API.Model;
using SM.Segmentation.API;
using XLog;

namespace BRITEVEX.Bonuses.API
{
    public class BonusPurchaseRecoverService : IBonusPurchaseRecoverService, IDisposable
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("BonusPurchaseRecoverService");
        /// <summary>
        /// Only restored payments with these page types start a recovery check; any others are
        /// neither handled nor checked.
        /// </summary>
        private static readonly PaymentPageType[] SupportedPayments = new PaymentPageType[]
        {
            PaymentPageType.GoldenSpin,
            PaymentPageType.LuckySpin,
            PaymentPageType.LottoBonusPremium
        };

        private readonly IPaymentRecoverMonitor _paymentRecoverMonitor;
        private readonly IFeatureProvider _featureProvider;
        private readonly BonusApi _bonusApi;
        /// <summary>
        /// One slot, so recovery loops started at startup and from monitor events run one after
        /// another.
        /// </summary>
        private readonly AsyncSemaphore _bonusRecoverySemaphore = new AsyncSemaphore(1);
        private readonly AsyncEvent<BonusTypeId> _bonusRecovered = new AsyncEvent<BonusTypeId>();
        /// <summary>
        /// A handler registered for a type takes the place of the BonusRecovered event for that
        /// type; AddBonusHandler overwrites any earlier handler.
        /// </summary>
        private readonly Dictionary<BonusTypeId, Func<Task>> _bonusHandlers = new Dictionary<BonusTypeId, Func<Task>>();

        public BonusPurchaseRecoverService(IPaymentRecoverMonitor paymentRecoverMonitor,
            BonusApi bonusApi, IFeatureProvider featureProvider)
        {
            _paymentRecoverMonitor = paymentRecoverMonitor;
            _bonusApi = bonusApi;
            _featureProvider = featureProvider;

            // Dispose removes this subscription so the monitor stops calling into the service.
            _paymentRecoverMonitor.PurchaseRecovered += OnPaymentRecoverMonitorPurchaseRecovered;
        }

        public void Dispose()
        {
            _paymentRecoverMonitor.PurchaseRecovered -= OnPaymentRecoverMonitorPurchaseRecovered;
            _bonusHandlers.Clear();
        }

        public void AddBonusHandler(BonusTypeId bonusType, Func<Task> handler)
        {
            _bonusHandlers[bonusType] = handler;
        }

        public void RemoveBonusHandler(BonusTypeId bonusType)
        {
            if(_bonusHandlers.ContainsKey(bonusType))
            {
                _bonusHandlers.Remove(bonusType);
            }
        }

        public event Func<BonusTypeId, Task> BonusRecovered
        {
            add { _bonusRecovered.Fired += value; }
            remove { _bonusRecovered.Fired -= value; }
        }

        /// <summary>
        /// After the stored payments, one more check runs unless cancelled, so pending bonuses are
        /// found even when no payment was restored.
        /// </summary>
        public async Task RunPurchasedBonusesRecovery(CancellationToken token)
        {
            Log.Info("RunPurchasedBonusesRecovery");
            await ProcessRestoredPayments(token);

            if(token.IsCancellationRequested)
            {
                return;
            }

            await CheckBonusRecoveryOneByOne(token);
        }

        private async Task ProcessRestoredPayments(CancellationToken token)
        {
            // ToArray takes a snapshot, so the loop is unaffected if the monitor's collection
            // changes during the awaits.
            PaymentRecoverInfo[] paymentRecoverInfos = _paymentRecoverMonitor.PaymentRecoverInfos.ToArray();
            foreach (PaymentRecoverInfo paymentRecoverInfo in paymentRecoverInfos)
            {
                if (token.IsCancellationRequested)
                {
                    break;
                }

                await ProcessPaymentRecoverInfo(paymentRecoverInfo, token);
            }
        }

        /// <summary>
        /// async void because it is an event handler: the monitor does not wait for it, and the
        /// work runs with no cancellation.
        /// </summary>
        private async void OnPaymentRecoverMonitorPurchaseRecovered(PaymentRecoverInfo paymentRecoverInfo)
        {
            Log.Info($"Payment recovered {paymentRecoverInfo.Payment.Extra.PaymentType}");
            await ProcessPaymentRecoverInfo(paymentRecoverInfo, CancellationToken.None);
        }

        private Task ProcessPaymentRecoverInfo(PaymentRecoverInfo paymentRecoverInfo, CancellationToken token)
        {
            // The numeric id is cast to PaymentPageType; an unsupported one returns a completed
            // task and no recovery check runs.
            var paymentPageType = (PaymentPageType) paymentRecoverInfo.Status.PaymentPageTypeId;
            if (SupportedPayments.Contains(paymentPageType))
            {
                _paymentRecoverMonitor.Handle(paymentRecoverInfo);
                return CheckBonusRecoveryOneByOne(token);
            }
            return TaskUtils.CompletedTask;
        }

        /// <summary>
        /// Each CheckBonusRecovery pass handles one bonus, and the loop repeats while it returns
        /// true. Release sits in finally so that a throwing handler or subscriber does not leave
        /// the semaphore held and block later runs.
        /// </summary>
        private async Task CheckBonusRecoveryOneByOne(CancellationToken token)
        {
            try
            {
                // Cancelled while waiting means the slot was never taken, so the method returns
                // without releasing.
                await _bonusRecoverySemaphore.WaitAsync(token);
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Feature | LogCategory.Payments, "Recover bonus payment cancelled");
                return;
            }

            try
            {
                bool result;
                do
                {
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }

                    result = await CheckBonusRecovery(token);
                }
                while (result);
            }
            finally
            {
                _bonusRecoverySemaphore.Release();
            }
        }

        /// <summary>
        /// Returns true only after a bonus went to a handler or to BonusRecovered. An AppException
        /// from the server call, a null reply or cancellation gives false and ends the loop.
        /// </summary>
        private async Task<bool> CheckBonusRecovery(CancellationToken token)
        {
            bool recoveryNeeded = false;
            var bonusType = BonusTypeId.Unknown;

            NeedRecoveryResponse response = null;
            TimeBonusesInfoResponse timeBonusesInfoResponse = null;

            if (IsTimeBonusesApiMigration())
            {
                try
                {
                    timeBonusesInfoResponse = await _bonusApi.GetInfo();
                }
                catch (AppException e)
                {
                    Log.Error(LogCategory.Feature | LogCategory.Payments, "Error checking bonus recovery", e);
                }

                if (!token.IsCancellationRequested)
                {
                    if (timeBonusesInfoResponse?.currentBonus != null)
                    {
                        bonusType = timeBonusesInfoResponse.currentBonus.bonusTypeId;
                        // On the time-bonuses path, only GoldenSpin and LottoBonusPremium count as
                        // needing recovery.
                        if (bonusType == BonusTypeId.GoldenSpin ||
                            bonusType == BonusTypeId.LottoBonusPremium)
                        {
                            recoveryNeeded = true;
                        }
                    }
                }
            }
            else
            {
                try
                {
                    response = await _bonusApi.NeedRecover();
                }
                catch (AppException e)
                {
                    Log.Error(LogCategory.Feature | LogCategory.Payments, "Error checking bonus recovery", e);
                }

                // The legacy path takes needRecover as sent, for any type, including Unknown when
                // the type string is unrecognised.
                if (!token.IsCancellationRequested && response != null)
                {
                    bonusType = response.BonusTypeId;
                    recoveryNeeded = response.needRecover;
                }
            }

            if (recoveryNeeded)
            {
                if (_bonusHandlers.ContainsKey(bonusType))
                {
                    Log.Info("Execute handler");
                    // Awaited, so the next server check starts only after the handler finishes.
                    await _bonusHandlers[bonusType].Invoke();
                }
                else
                {
                    Log.Info("Fire event");
                    await _bonusRecovered.Fire(bonusType);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read on every pass, so a change to the flag applies from the next check.
        /// </summary>
        private bool IsTimeBonusesApiMigration()
        {
            return _featureProvider.IsFeatureIdEnabled(GameFeatureString.TimeBonusesApiMigration);
        }
    }
}
