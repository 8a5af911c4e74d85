namespace BRITEVEX.Shared.Payments.Service
{
    public enum AfterPurchaseBonusType
    {
        None,
        DrinkOnUs,
        LuckySpin
    }
}
