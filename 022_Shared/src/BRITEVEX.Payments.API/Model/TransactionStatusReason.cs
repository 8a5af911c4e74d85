namespace BRITEVEX.Payments.API.Model
{
    /// <summary>
    /// enum перечисления для статуса транзакции 
    /// </summary>
    public enum TransactionStatusReason : byte
    {
        ApprovedByClearingCompany = 9,
        CanceledByUser = 11,
        ApprovedByServer = 14
    }
}
