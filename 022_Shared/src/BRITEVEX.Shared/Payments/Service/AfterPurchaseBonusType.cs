namespace BRITEVEX.Shared.Payments.Service
{
    public enum AfterPurchaseBonusType
    {
        None,
        DrinkOnUs,
        LuckySpin,
        // The bonuses as the arena's SalePromotionController names them: the free coins (cocktail) bonus claimed with a
        // purchase is the drink on us, the gold one the mgap (which AfterPurchaseBonusIndicatorsService reads as LuckySpin).
        ClaimedWithFreeCoinsBonus = DrinkOnUs,
        ClaimedWithGoldBonus = LuckySpin
    }
}
