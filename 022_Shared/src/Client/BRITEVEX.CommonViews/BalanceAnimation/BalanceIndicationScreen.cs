namespace BRITEVEX.CommonViews.BalanceAnimation
{
	public enum BalanceIndicationScreen
	{
		LottoBonusFree,
		LottoBonusPremium,
		Welcome,
		CoinsCollected,
		LevelUp,
		GoldenLevelUp,
		GenericLevelUp,
		PaymentResult,
		SuccessPayment,
		CoinsCollectedTRS,
		TournamentWon,
		DrinksOnUs,
		MysteryGift,
		CollectiblesFinishSet,
		CollectiblesFinishAlbum,
		DiceBonus,
		StoreBonus,
		Adventures,
		JackpotLevelUp,
        CollectiblesCrafting,
		SnakePrizePopup,
		SlotoClub,
		RestoreYourBalance,
		// The free lotto bonus's screen as LottoBonusFreeScreen names it.
		LottoBonus = LottoBonusFree,
		// The star dice bonus's screen as StarDiceBonusScene names it (the dice bonus).
		StarDice = DiceBonus
	}
}
