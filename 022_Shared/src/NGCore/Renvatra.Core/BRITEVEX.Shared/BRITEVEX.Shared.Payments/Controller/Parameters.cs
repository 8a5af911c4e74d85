/*
 * Bundles the popup, the transaction source type and the application state that a payments
 * controller is created with; the constructor copies them into public fields.
 */
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.View;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class Parameters
    {
        public PaymentPagePopup Popup;
        /// <summary>
        /// BuyCoinsController passes this when creating transactions.
        /// </summary>
        public TransactionSourceType TransactionSourceType;
        public ApplicationState ApplicationState;

        public Parameters(PaymentPagePopup popup, TransactionSourceType transactionSourceType, ApplicationState applicationState)
        {
            Popup = popup;
            TransactionSourceType = transactionSourceType;
            ApplicationState = applicationState;
        }
    }
}
