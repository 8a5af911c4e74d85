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

        Success = Completed,

        // value chosen
        Cancelled = Canceled,
        GeoIpRestricted = RestrictedByServer,
        RestrictedUser = RestrictedByServer,
        Error = Failed,
        Successful = Completed,
        Declined = 7,
        Unavailable = Declined,
        Suspicious = 8,
        Refund = 9,
        FixedLimitsExceeded = RestrictedByClient,
        TransactionFailed = RestrictedByServer,
        ServerError = CreateTransactionFailed,
        PurchaseSuccessfully = Completed,
    }
}
