namespace BRITEVEX.Shared.Payments.Service
{
    public enum PaymentFlowStatus
    {
        Completed = 0,
                
        Canceled = 1,

        Failed = 2,

        RestrictedByServer = 3,

        RestrictedByClient = 4,

        CreateTransactionFailed = 5,
        TransactionFailed = CreateTransactionFailed,
        // Names of BuyBreakPiggyBankFromPanelController: payments the device does not allow, and a purchase that did not go
        // through (this flow reports that as Failed, so NotCompleted takes a free value). value chosen: no file of the sources gives it
        PaymentsRestricted = RestrictedByClient,
        NotCompleted = 6,
    }
}
