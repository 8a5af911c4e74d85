/*
 * Holds at most one payment in each of two independent slots, main flow and recovery flow.
 * Capturing overwrites whatever payment that slot held, releasing resets it to null, and the
 * getters return the current occupant.
 */
namespace InAppPurchases
{
    public class PaymentContext<TPayment, TPurchase> 
        where TPayment : PaymentBase<TPurchase>
        where TPurchase : Purchase
    {
        /// <summary>
        /// Null until CaptureMainFlow runs, and null again after ReleaseMainFlow.
        /// </summary>
        private TPayment _mainFlowPayment = null;
        private TPayment _recoveryFlowPayment = null;

        public TPayment MainFlowPayment { get { return this._mainFlowPayment; } }
        public TPayment RecoveryFlowPayment { get { return this._recoveryFlowPayment; } }

        public void CaptureMainFlow(TPayment payment)
        {
            this._mainFlowPayment = payment;
        }

        public void ReleaseMainFlow()
        {
            this._mainFlowPayment = null;
        }

        public void CaptureRecoveryFlow(TPayment payment)
        {
            this._recoveryFlowPayment = payment;
        }

        public void ReleaseRecoveryFlow()
        {
            this._recoveryFlowPayment = null;
        }
    }
}
