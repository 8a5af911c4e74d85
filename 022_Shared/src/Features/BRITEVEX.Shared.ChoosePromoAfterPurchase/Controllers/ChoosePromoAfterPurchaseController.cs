/*
 * After each successful coin purchase, shows the first assigned promo poll the user has not yet
 * voted in. The purchase subscription lives from start to stop. A flag stops a second purchase
 * from opening another poll while one is still being fetched or shown. The handler is async void,
 * so it logs failures itself and swallows cancellations.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EventBus;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using BRITEVEX.ChoosePromo.API;
using BRITEVEX.ChoosePromo.API.Api;
using BRITEVEX.ChoosePromo.API.Dto;
using BRITEVEX.Payments.API.Model.Result;
using XLog;

namespace BRITEVEX.Shared.ChoosePromoAfterPurchase
{
    public class ChoosePromoAfterPurchaseController : ControllerBase
    {
        public ChoosePromoAfterPurchaseController(IEventBusService eventBusService, IChoosePromoApi choosePromoApi,
            ChoosePromoShowCommandsProxy choosePromoCommandsProxy)
        {
            _eventBusService = eventBusService;
            _choosePromoApi = choosePromoApi;
            _choosePromoCommandsProxy = choosePromoCommandsProxy;
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // Listens on the Payments topic for SuccessfulCoinsPurchase. The purchase result's
            // attribute id later becomes the poll's source id.
            _purchaseSubscription = _eventBusService.Subscribe<BuyCoinsResult>("Payments", "SuccessfulCoinsPurchase", OnCoinsPurchased);
        }

        protected override void OnStop()
        {
            // The null check covers a stop that had no matching start.
            _purchaseSubscription?.Dispose();
            _purchaseSubscription = null;
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// An async void method cannot hand exceptions back to the event bus, so every failure is
        /// caught inside it.
        /// </summary>
        private async void OnCoinsPurchased(BuyCoinsResult buyCoinsResult)
        {
            // A purchase that arrives while a poll flow is running is dropped, not queued.
            if (_isShowing || !IsControllerAlive)
            {
                return;
            }

            _isShowing = true;
            try
            {
                await ShowAssignedPoll(buyCoinsResult);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception e)
            {
                Log.Error(LogCategory.Feature, "Choose your promo after purchase failed", e);
            }
            finally
            {
                // Resetting in finally means a failed or cancelled flow does not block later
                // purchases.
                _isShowing = false;
            }
        }

        private async Task ShowAssignedPoll(BuyCoinsResult buyCoinsResult)
        {
            PollConfigDto[] polls = await _choosePromoApi.GetAssigned();
            // Null entries and polls already voted on are skipped. A null array yields no poll.
            PollConfigDto poll = polls?.FirstOrDefault(p => p != null && !p.hasVoted);
            // Aliveness is checked again because the controller may have stopped while the poll
            // list was awaited.
            if (poll == null || !IsControllerAlive)
            {
                return;
            }

            var parameters = new ChoosePromoParams
            {
                PollId = poll.id,
                SourceType = ChoosePromoSourceType.MiniGameAfterPurchase,
                SourceId = buyCoinsResult?.PaymentAttributeId ?? 0,
                SourceTrigger = ChoosePromoSourceTrigger.Straight
            };

            var context = new ChoosePromoContext(ViewContext, Canvas, parameters, StopToken, true);
            var result = await _choosePromoCommandsProxy.Execute("ChoosePromo", "ChoosePromoShow", context);
            Log.Info(LogCategory.Feature, $"Choose your promo after purchase: poll {poll.id} closed with {result}");
        }

        /// <summary>
        /// new hides an inherited Log member so this class logs under its own name.
        /// </summary>
        private new static readonly Logger Log = LogManager.Default.GetLogger("ChoosePromoAfterPurchaseController");

        private readonly IEventBusService _eventBusService;
        private readonly IChoosePromoApi _choosePromoApi;
        private readonly ChoosePromoShowCommandsProxy _choosePromoCommandsProxy;
        private IDisposable _purchaseSubscription;
        /// <summary>
        /// True from the moment a purchase is accepted until its poll flow ends.
        /// </summary>
        private bool _isShowing;
    }
}
