/*
 * Opens a payment page, which subclasses provide, and then acts on the outcome. A successful
 * purchase is passed to a result command chosen by the type of the purchase. A failed, cancelled
 * or empty purchase triggers sale and jackpot feature offers and may trigger a personal offer. The
 * returned PaymentPageResult carries the purchase, or null, and whether a personal offer was
 * opened. If the controller is stopped while the page is open, nothing else is done.
 */
using System.Threading.Tasks;
using Core;
using Core.Utils;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Services;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Boosters.API.Model;
using BRITEVEX.Contracts.GameState;
using BRITEVEX.FeatureOffer.API;
using BRITEVEX.PersonalOffers.API.Contracts.Service;
using BRITEVEX.PersonalOffers.API.Model;
using BRITEVEX.Payments.API.Contracts.Command;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.Shared.Payments.Command;
using ApplicationState = SYDENOR.Common.GameState.ApplicationState;

namespace BRITEVEX.Shared
{
    public abstract class OpenPaymentPageCommandBase : IOpenPaymentPageCommand
    {
        protected readonly ControllerFactory ControllerFactory;
        protected readonly IOverlayFactory OverlayFactory;
        private readonly ICommandFactory _commandFactory;
        private readonly IPersonalOffersService _personalOffers;
        private readonly IFeatureOfferService _featureOfferService;

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("OpenPaymentPageCommandBase");

        protected OpenPaymentPageCommandBase(
            ControllerFactory controllerFactory,
            IOverlayFactory overlayFactory,
            ICommandFactory commandFactory,
            IPersonalOffersService personalOffers,
            IFeatureOfferService featureOfferService)
        {
            ControllerFactory = controllerFactory;
            OverlayFactory = overlayFactory;
            _commandFactory = commandFactory;
            _personalOffers = personalOffers;
            _featureOfferService = featureOfferService;
        }

        /// <summary>
        /// Subclasses open the actual payment page and return its purchase outcome. Execute decides
        /// everything that happens after it.
        /// </summary>
        protected abstract Task<OperationResult<BuyResultBase>> OpenPaymentPage(ControllerBase controller, TransactionSourceType source,
            ApplicationState location = ApplicationState.Unknown, PaymentPageTabs startTab = PaymentPageTabs.Unknown, 
            string inAppId = "");

        public async Task<PaymentPageResult> Execute(ControllerBase controller, TransactionSourceType source, ApplicationState location = ApplicationState.Unknown, 
            PaymentPageTabs startTab = PaymentPageTabs.Unknown, string inAppId = "")
        {
            Log.Info(LogCategory.Feature | LogCategory.Payments, "Executing command...");

            var res = await OpenPaymentPage(controller, source, location, startTab, inAppId);

            // A stopped controller gets neither purchase handling nor offers, even if the purchase
            // succeeded.
            if (controller.StopToken.IsCancellationRequested)
            {
                return new PaymentPageResult (null, false);
            }
            
            // A purchase counts as successful only if the operation completed, a result exists,
            // the result is not the shared EmptyBuyResult instance, and it reports success.
            // Anything else, including a completed but unsuccessful purchase, takes the offer
            // branch.
            if (res.IsCompleted && res.Result != null && res.Result != EmptyBuyResult.Instance && res.Result.IsSuccess)
            {
                var result = res.Result;

                var openPersonalOffer = await HandlePaymentPageResult(controller, location, result);
                return new PaymentPageResult(result, openPersonalOffer);
            }
            else
            {
                // The overlay covers the controller's view while the offers are triggered, and it
                // is disposed when the using block ends, also when a trigger throws.
                using (OverlayFactory.Show(controller.ViewContext))
                {
                    // The sale offer is triggered before the jackpot offer, and each is awaited
                    // before the next one starts.
                    await _featureOfferService.Trigger(FeatureOfferTrigger.MissingPrerequisite, FeatureOfferType.Sale);
                    await _featureOfferService.Trigger(FeatureOfferTrigger.MissingPrerequisite, FeatureOfferType.Jackpot);

                    var openPersonalOffer = false;
                
                    // The stop token is checked again because the feature-offer triggers are
                    // awaited and the controller may have stopped while they ran.
                    if (!controller.StopToken.IsCancellationRequested)
                    {
                        openPersonalOffer = await _personalOffers.TriggerOffer(TriggerType.FailedPurchase);
                    }
                    return new PaymentPageResult(null, openPersonalOffer);
                }
            }
        }

        /// <summary>
        /// The interface version casts to ControllerBase, so any other IControllerBase
        /// implementation throws InvalidCastException here. It always passes
        /// ApplicationState.Unknown as the location.
        /// </summary>
        Task<PaymentPageResult> IOpenPaymentPageCommand.Execute(IControllerBase controller, TransactionSourceType source,
            PaymentPageTabs startTab, string inAppId)
        {
            return Execute((ControllerBase)controller, source, ApplicationState.Unknown, startTab, inAppId);
        }

        /// <summary>
        /// The type checks run in order and the first match is used. A result of any other type
        /// reports false, which means no personal offer was opened.
        /// </summary>
        private Task<bool> HandlePaymentPageResult(ControllerBase controller, ApplicationState location, BuyResultBase result)
        {
            if (result is BuyCoinsResult)
            {
                return  _commandFactory.Get<BuyCoinsResultCommand>().Execute(controller, location, result as BuyCoinsResult);
            }   
            if (result is BuyBoostersResultBase)
            {
                return _commandFactory.Get<BuyBoosterResultCommand>().Execute(controller, result as BuyBoostersResultBase);
            }
            if (result is BuySecondCurrencyResult)
            {
                return _commandFactory.Get<BuySecondCurrencyResultCommand>().Execute(controller, result as BuySecondCurrencyResult);
            }

            return Task.FromResult(false);
        }
    }
}
