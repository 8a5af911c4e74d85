/*
 * Screens that show a balance animation, numbered implicitly; LottoBonus and StarDice share the
 * values of LottoBonusFree and DiceBonus.
 */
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
		/// <summary>
		/// Aliases equal their targets, so one switch cannot hold both names as separate cases.
		/// </summary>
		LottoBonus = LottoBonusFree,
		StarDice = DiceBonus
	}
}
