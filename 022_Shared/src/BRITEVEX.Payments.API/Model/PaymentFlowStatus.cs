namespace BRITEVEX.Payments.API.Model
{
    /// <summary>
    /// enum перечисления для статуса покупки
    /// </summary>
    public enum PaymentFlowStatus
    {
        /// <summary>
        /// покупка завершена
        /// </summary>
        Completed,
        
        /// <summary>
        /// покупка отменена пользователем 
        /// </summary>
        Canceled,
        
        /// <summary>
        /// покупка провалена
        /// </summary>
        Failed,
        
        /// <summary>
        /// покупки ограничены со стороны сервера
        /// </summary>
        RestrictedByServer,
        
        /// <summary>
        /// покупки ограничеными со стороны клиента
        /// </summary>
        RestrictedByClient,
        
        /// <summary>
        /// создания транзакции не удалось
        /// </summary>
        CreateTransactionFailed,

        // Another version's name of a completed purchase (PersonalOfferPopupController tests it): the same value as Completed.
        Success = Completed,

        // Other versions' names, as the personal offer controllers switch on them (BuyPersonalOfferController,
        // BuyPersonalOfferV2Controller): the user left the purchase, the server's geo/user restriction, a failed
        // purchase. Declined (the store declined: the popup chosen by the payment), Suspicious and Refund are outcomes
        // this enum has no name for. value chosen: no file of the sources gives it
        Cancelled = Canceled,
        GeoIpRestricted = RestrictedByServer,
        RestrictedUser = RestrictedByServer,
        Error = Failed,
        Successful = Completed,
        Declined = 7,
        Unavailable = Declined,
        Suspicious = 8,
        Refund = 9,

        // LottoBonusPremiumController's names, switched on as BuyGoldenSpinController switches on these: the client's purchase
        // limits (the payments restricted popup), the server's restriction (the purchase failed popup), the transaction not
        // created (its error may say the bonus was already bought) and the purchase completed.
        FixedLimitsExceeded = RestrictedByClient,
        TransactionFailed = RestrictedByServer,
        ServerError = CreateTransactionFailed,
        PurchaseSuccessfully = Completed,
    }
}
