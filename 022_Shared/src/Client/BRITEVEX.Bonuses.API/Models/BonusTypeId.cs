using Evtero.Core.Services.Content;

namespace BRITEVEX.Bonuses.API.Models
{
	[ContentEnum]
	public enum BonusTypeId
	{
		Unknown = 0,
		// the name other versions' BonusApi gives a bonus type the converter doesn't know
		Undefined = Unknown,
		// a gift a friend sent (a user-to-user coupon), as the arena's deeplinks look for one; the ids follow the server's
		// user bonus types (UserBonusType: FreeCoinsUserToUserCoupon = 3): value chosen, no file of the sources gives it
		SendGift = 3,
		SpecialBonus = 8,
		MegaBonus = 9,
		LucyBonus = 15,
		ContestPrize = 22,
		GoldenSpin = 25,
		Promotional = 29,
		Compensational = 30,
		LottoBonus = 32,
		LuckySpin = 36,
		LottoBonusPremium = 39,
		MysteryGift = 41,
		DrinksOnUs = 42,
		StoreBonus = 43,
		// the daily store bonus (DAILY_STORE_BONUS) as LegacyBonusModelBuilder names it
		DailyStoreBonus = StoreBonus,
		FinishedSetBonus = 44,
		FinishedAlbumBonus = 45,
		WelcomeBonus = 51,
		StarDice = 66,
		Cashback = 71,
		CashbackInitial = 74,
		PollsGiftCoins = 75,
		StampCards = 81,
		JourneyBonus = 91,
		GenericRecovery = 95,
		RegularDash = 104,
		BlastGameSmall = 110,
		BlastGameGrand = 111,
		DashBar = 112,
		GoldenBonus = 121,
		GeneralGift = 129,
		HeroesLionMiniGame = 155,
		GorillaCashback = 156,
		Leprechaun = 158,
		PlayOnLowBet = 165,
		ClanBonus = 169,
		RewardedVideosBonus = 170,
		SlotoCardsBingo = 171,
		PachinkoWin = 179,
		LevelRush = 183,
		PachinkoDeluxeWin = 190,
		ClanTrade = 201,
		DrinksOnUsExtra = 205,
		NewsFeed = 210,
		Go4It = 211,
		PromotionJourneyBonus = 221,
		ClanChallengesMidReward = 234,
		ClanChallengesFinalReward = 235,
		BlastGameProgressiveJackpot = 240,
		PachinkoHeatWin = 244, 
		PachinkoHeatDeluxeWin = 245,
		ClanCards = 246,
		SocialLiftBonusReward = 247,
		MolezillaGameBonusReward = 248,
		Trophies = 249,
		Auctions = 254,
		DailyTreatBonus = 258,

		ClansTournamentsReward = 268,
		AccountManagerReward = 277,
		Wos = 284,
		ShinyExternalGameCards = 290,
		SuperDash = 291,
		SilverLionV2TapGame = 302,
		SlotoBucksReward = 304,
		CasinoGuardReward = 307,
		WhammyMinigameReward = 308,
		XHunt = 309,
        Migration = 312,
        SlotoBossGameBonusReward = 313,
		SlotoBossSagaBonusReward = 330,
		SlotoShow = 319,
		SlotoHeroesBonusReward = 320,
		SweetToothPowerUp = 322,
		ShinyShowMiniGame = 327,
		LevelRushRally = 336,
		Saga = 339,
		// The coins granted when the balance runs out below the lowest bet, as another version names the play-on-low-bet
		// bonus (PlayOnLowBetService). value chosen: no file of the sources gives it
		OutOfTokensCoins = PlayOnLowBet,
		// The restore bonuses (what a player who missed bonuses gets back, now or after a "not now"), as the arena's bonus
		// model extenders ask the user bonus service for them. value chosen: no file of the sources gives it
		RestoreBonus = 340,
		NotNowRestoreBonus = 341,
		// The bonuses as the arena's icons name them: the golden bonus (CashbackOnGiftIndicationComponent) and the store's
		// bonus (StoreBonusTopPanelIndicatorController's store promotions).
		Golden = GoldenBonus,
		StorePromotions = StoreBonus,
		// The club's cashback (its info says CLUB or CLUB_VIP), beside the online Cashback.
		// value chosen: no file of the sources gives it
		CashbackClub = 342,
		// The lotto bonuses as the newer lotto bonus controllers name them: the free (mega) lotto, collected as the
		// super lotto, and the premium one. value chosen: no file of the sources gives it
		MegaLotto = LottoBonus,
		SuperLotto = LottoBonus,
		PremiumMegaLotto = LottoBonusPremium,
		// the free lotto bonus as LottoBonusFreeController names it
		QUICK_BONUS = LottoBonus,
		// the lotto bonus by its server name, as ShowLottoBonusReadyCommand names it
		LOTTO_BONUS = LottoBonus,
		// the special bonus by its server name, as LottoBonusFreeController names it
		SPECIAL_BONUS = SpecialBonus,
		// The raffles' draw results, kept by the user bonus service under the RAFFLES type (RafflesService).
		// value chosen: no file of the sources gives it
		Raffles = 343,
		// The bus and treasure bonuses, beside which the bottom panel's HR power reminder stays hidden (HrPowerController).
		// value chosen: no file of the sources gives it
		Bus = 344,
		Treasure = 345,
		// The bonuses the gifts icon counts as plain ones (not special): the machines' reel respin, free spins and wheel
		// spin gifts, the like bonus, and the standard (online) cashback (GiftsIconController).
		// values chosen: no file of the sources gives them
		ReelRespin = 346,
		FreeSpin = 347,
		WheelSpin = 348,
		LikeGeneric = 349,
		StandardCashback = Cashback,
		// The bonus types by their server names, as the gifts' UserBonusController (Gifts.Controller) names them.
		CASHBACK = Cashback,
		LUCY_GIFT = LucyBonus,
		COMPENSATION = Compensational,
		PROMOTION = Promotional,
		// The bought bonuses as BonusPurchaseRecoveryController names them: the golden spin and the premium lotto.
		Gold = GoldenSpin,
		LottoPremium = LottoBonusPremium,
	}
}
