namespace BRITEVEX.Payments.API.Model
{
    /// <summary>
    /// перечисления для табов страници покупок
    /// </summary>
    public enum PaymentPageTabs
    {
        Coins = 0,
        Boosters = 1,
        Gems = 2
    }
}
