namespace BRITEVEX.Payments.API
{
    /// <summary>
    /// результат покупки через второй валюта
    /// </summary>
    public enum SecondCurrencySpendingResultType
    {
        Unknown = 0,
        NotEnoughCurrency = 1,
        PurchaseSuccessful = 2,
        PurchaseFailed = 3,
        PurchaseSucceeded = PurchaseSuccessful,
        InsufficientFunds = NotEnoughCurrency
    }
}
