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
    }
}
