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
        // the names ExtendGiftCardsController gives the same results
        PurchaseSucceeded = PurchaseSuccessful,
        InsufficientFunds = NotEnoughCurrency
    }
}
