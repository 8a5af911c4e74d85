/*
 * Buys one payment page option and shows the popup that matches the outcome. Execute keeps an
 * overlay up for the whole call and awaits MakePurchase. MakePurchase maps the option's first main
 * benefit SKU id to a PaymentType and delegates to IPaymentFlow.BuyWithSlotoBucks, passing a
 * factory that asks IPaymentSystem to create the transaction. When the flow finishes, Execute
 * returns at once if the controller was stopped. Otherwise it picks a popup by status, logs the
 * status and returns the result unchanged.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using PaymentPageTemplate.API.Model;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.API.Infra.Communicators;
using Core.Http;
using BRITEVEX.Contracts.Session;
using PaymentPageTemplate.Api.Response;
using SYDENOR.Common.Call;
using SYDENOR.Common.Dal.Communicators;
using SYDENOR.Common.Dal.Model.UniformRequest;
using SYDENOR.Common.Logging;
using OperationCore;
using BRITEVEX.Payments.API.Model.Result;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Payments.API.Contracts.Service;
using XLog;
using Newtonsoft.Json;
using PaymentPageTemplate.Api.Response.Converter;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Payments.API.Contracts.View;
using BRITEVEX.Payments.API.Converter;

namespace PaymentPageTemplate.Command
{
    public class PaymentPageTemplatePurchaseCommand
    {
       
        private readonly IPaymentFlow _paymentFlow;
        private readonly IPaymentPopups _paymentPopups;
        private readonly IPaymentSystem _paymentSystem;
        public PaymentPageTemplatePurchaseCommand(IPaymentFlow paymentFlow, IPaymentPopups paymentPopups, IPaymentSystem paymentSystem)
        {
            _paymentFlow = paymentFlow;
            _paymentPopups = paymentPopups;
            _paymentSystem = paymentSystem;
        }

        /// <summary>
        /// inAppId defaults to an empty string and is passed through to CreateTransaction
        /// unchanged.
        /// </summary>
        public async Task<PaymentFlowResult> Execute(IControllerBase controller, IOverlayFactory overlayFactory,
            PaymentPageTemplateOptionModel option, TransactionSourceType sourceType,  string inAppId = "")
        {
            // The overlay is disposed on every exit from this block, including the early return on
            // cancellation and any exception thrown by the purchase or the popups.
            using (overlayFactory.Show(controller.ViewContext))
            {
                PaymentFlowResult result = await MakePurchase(option, sourceType, inAppId, controller.StopToken, controller);
                // Once the controller's stop token has fired, no popup is shown and nothing is
                // logged; the result is returned as it came back.
                if (controller.StopToken.IsCancellationRequested)
                {
                    return result;
                }
                
                switch (result.Status)
                {
                    case PaymentFlowStatus.RestrictedByClient:
                        // A client-side restriction gets its own popup, distinct from the failure
                        // popups below.
                        await _paymentPopups.ShowPaymentsRestrictedPopup(controller);
                        break;
                    // A server restriction and a failed transaction creation share the generic
                    // purchase-failed popup.
                    case PaymentFlowStatus.RestrictedByServer:
                    case PaymentFlowStatus.CreateTransactionFailed:
                        await _paymentPopups.ShowPurchaseFailedPopup(controller);
                        break;
                    case PaymentFlowStatus.Failed:
                        // Plain failures pass the result's payment along so the popups service can
                        // choose which failure popup fits.
                        await _paymentPopups.ChooseAndShowPurchaseFailedPopup(controller, result.Payment);
                        break;
                    // Completed and Canceled need no popup. Any status not listed also falls
                    // through with no popup, but it is still logged.
                    case PaymentFlowStatus.Completed:
                        break;
                    case PaymentFlowStatus.Canceled:
                        break;
                }
                
                Log.Info(LogCategory.Feature | LogCategory.Payments,
                    $"PaymentFlow result status {result.Status}");
                
                return result;
            }
        }
        
        private Task<PaymentFlowResult> MakePurchase(PaymentPageTemplateOptionModel option,
            TransactionSourceType sourceType, string inAppId, CancellationToken token, IControllerBase controller)
        {
            // Only the first main benefit's SKU id picks the payment type, so the option must hold
            // at least one main benefit.
            PaymentType paymentType = SkuIdToPaymentTypeConverter.Convert(option.MainBenefits[0].SkuId);
            
            // The transaction is not created here. The lambda is handed to the flow, which decides
            // when to call it; it passes an empty extra-parameter array and null for the argument
            // after it.
            return _paymentFlow.BuyWithSlotoBucks(controller, option.PageAttributeId, 
                paymentType, option.MobileProductName, option.Cost, option.OptionalPrices, 
                () => _paymentSystem.CreateTransaction(paymentType, option.MobileProductName,
                    option.Cost, option.PaymentPageId, option.OptionId, option.PageAttributeId, 
                    sourceType, new KeyValuePair<string, string>[0], null, inAppId));
        }
        
        /// <summary>
        /// One static logger is shared by all instances and used only for the final status line.
        /// </summary>
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("PaymentPageTemplatePurchaseCommand");
    }
}
