namespace SYDENOR.Common.Model
{
	public enum SkuId : long
	{
		// Empty or invalid sku, e.g. imceluded in campaign, no need to verify by server
		Unknown								= -1,
		// Credit/Coins	
		Coins								= 0,	
		// Game Packages Reels
		GoldenSpin							= 15,
		MiniGameAfterPurchase				= 24,
		MegaBonanza							= 26,
		LevelBoom							= 27,
		PremiumLottoBonus					= 30,
		SingleSlotoCard						= 34,
		StarDice							= 35,
		// Gems
		Gems								= 37,
		// Piggy
		Piggy								= 42,
		// Every Reels Game Converter
		SlotoCards							= 43,
		// Club Points
		SlotoClubPoints						= 60,
		// Game Mania
		GameMania							= 64,
		//Snake's Dice Roll
		SnakesDiceRoll						= 67,
		// Choose Your Promo
		ChooseYourPromo						= 69,
		//Restore your balance
		RestoreYourBalance					= 72,
		// Free sweepstakes
		Sweepstakes                         = 73,
        // Mini game
        MiniGame                            = 74,
		// Extra picks
		ExtraPicks							= 76,
		// Dash Points
		DashPoints							= 79,
		// Dog
		Dog									= 87,
		// Slot promo
		Promo								= 89,
		// Extra Hints
		Hints								= 91,
		// Lucky Spin with no loop
		LuckySpin							= 93,
		// Clan Points
		ClanPoints							= 101,
		// Free Spins
		FreeSpins							= 102,
		// Extend Challenge
		ExtendChallenge						= 105,
		// Adventure Power Up
		AdventurePowerUp					= 108,
		// Milestone Reward
		MilestoneReward						= 112,
		// TimeMachineWin
		TimeMachineWin						= 113,
		// Upgrade Sku Milestone
		MilestoneUpgrade					= 114,
		// Sic Bo
		SicBo								= 115,
		// Dog Bone On Progress
		DogOnProgress						= 116,
		// Mfe dialog
		MfeBonusGame						= 117,
		// Piggy Pinata
		PiggyPinata							= 118,
		// Time Machine Battery
		TimeMachineBattery					= 124,
		// Pachinko
		Pachinko							= 146,
		// Add Event to calendar
		AddCalendarEvent					= 150,
		// Add Fun points
		FunPoints							= 157,
		// External Games
		ExternalGamesInGame					= 163,
		// StorePageAction
		StorePageAction						= 164,
		// Open open machine
		OpenMachine							= 165,
		// Leprechaun
		Leprechaun							= 167,
		// Snake Shield
		SnakeShield							= 171,
		//Board Game Multiplier
		BoardGameMultiplier					= 191,
		//Snake And Ladders Board Finished
		SnakeAndLaddersBoardFinished		= 193,
		//Doors Extra Tickets
		DoorsExtraTickets					= 195,
		// Roulette
		Roulette							= 190,
		// Bonus Spin
		Respin								= 198,
		// Update collection on diary
		UpdateCollections					= 200,
		// Points Bar Plus
		PointsBarPlus						= 202,
		// Additional Gift Cards
		AdditionalGiftCards					= 206,
		// Create Lootbox
		CreateLootbox						= 211,
		// Update Lootbox
		UpdateLootbox						= 212,
		// Tasty Wild initial pick
		TastyWild							= 219,
		// Starter Kit
		StarterKit							= 223,
		// Hidden object extra time
		HiddenObjectExtraTime				= 240,
		// Baccarat Queen
		BaccaratQueen						= 242,

		// TRS Points
		TrsPoints							= 10001,
		// 2HRpower
		TwoHrPower							= 10002,
		// Cocktail Bonus
		CocktailBonus                       = 10003,
		//Lucky spin (legacy SKU for spins)
		LuckySpinLegacy               		= 10004,
		// Collect all bonus
		CollectAll                          = 10005,
        // GiftCard Bonus
        GiftCard                            = 10006,

		StampIt								= 10008,		// Free Spins with additional Calendar event

		// Hidden Object Time Booster
		HiddenObjectTimeBooster  			= 200001,
		// Silver Lion Mini Game
		SilverLionMiniGame					= 200002,
		// Slot Missions Power Up
		SlotMissionsPowerUp 				= 200003,
		// Progressive jackpot
		ProgressiveJackpot					= 200004,
		// PachinkoJackpotBalls
		PachinkoJackpotBalls				= 200005,
		// MFE version slot
		MfeSlot								= 200007,
		// Medal spins
        MedalSpins                          = 200013,
		// Auctions trade status
        AuctionsTraderStatus                = 200015,
        // Communal jackpot
        CommunalJackpotMiniGame             = 200017,
        // AuctionsItemBoost
        AuctionsItemBoost                   = 200024,
        // GreatChoice
        GreatChoice                         = 200026,
        // SlotoStoriesChoice
	    SlotoStoriesChoice                  = 200027,
		// Open Machines
        OpenMachines                        = 200028,
		// Dash Bank
        DashBank                            = 200030,
 		// Sloto bucks
        SlotoBucks                          = 200031,
		// Roar to score Tab Game
        RoarToScoreTapGame                  = 200032,
		
        SilverLionV2TapGame                 = 200033,

        XHuntCompensation                   = 200034,
        
        XHuntPass                           = 200036,
		
		WhammyMinigame                      = 200041,
		
		Journey								= 200044,

        JackpotDashBar                      = 200046,

        SagaProgressionBooster              = 200047,

        SagaExtraSpinsBooster               = 200048,

        CasinoGuardFastHoney                = 200050,

		CasinoGuardJar                      = 200054,

        ElevatorMiniGameCreator             = 200055,

		ShinyWand                           = 200057,
		
		SagaJackpotMiniGame              = 200060,

		RegularFreeSpin                     = 200062,
		RegularFreeSpinWithBet              = 200063,

		MultiplyingWilds_x2x3x4             = 200064,
		MultiplyingWilds_x2x4x6             = 200065,
		MultiplyingWilds_x4x6x8             = 200066,

		MultiplyingWilds_WithBet_x2x3x4     = 200067,
		MultiplyingWilds_WithBet_x2x4x6     = 200068,
		MultiplyingWilds_WithBet_x4x6x8     = 200069,


		HighSymbols                         = 200070,
		HighSymbols_WithBet                 = 200071,


		TransformingWilds                   = 200072,

		StickyWilds                         = 200077,
		StickyWilds_WithBet                 = 200078,
		
		RandomWilds                         = 200079,
		RandomWilds_WithBet                 = 200080,

		WanderingWilds						= 200081,
		WanderingWilds_WithBet				= 200082,

		StickyMultiplyingWilds_x2x3x4		= 200083,
		StickyMultiplyingWilds_x2x4x6		= 200084,
		StickyMultiplyingWilds_x4x6x8		= 200085,

		StickyMultiplyingWilds_WithBet_x2x3x4 = 200086,
		StickyMultiplyingWilds_WithBet_x2x4x6 = 200087,
		StickyMultiplyingWilds_WithBet_x4x6x8 = 200088,

		WanderingHighSymbols				= 200089,
		WanderingHighSymbols_WithBet		= 200090,

		RandomMultiplyingWilds_x2x3x4		= 200091,
		RandomMultiplyingWilds_x2x4x6		= 200092,
		RandomMultiplyingWilds_x4x6x8		= 200093,

		RandomMultiplyingWilds_WithBet_x2x3x4	= 200094,
		RandomMultiplyingWilds_WithBet_x2x4x6	= 200095,
		RandomMultiplyingWilds_WithBet_x4x6x8	= 200096,

		MultiplyingHighSymbols_x2x3x4		= 200097,
		MultiplyingHighSymbols_x2x4x6		= 200098,
		MultiplyingHighSymbols_x4x6x8		= 200099,

		MultiplyingHighSymbols_WithBet_x2x3x4	= 200100,
		MultiplyingHighSymbols_WithBet_x2x4x6	= 200101,
		MultiplyingHighSymbols_WithBet_x4x6x8	= 200102,

		TransformingWilds_WithBet			= 200103,

		ShinyCard							= 200110,

		// value chosen
		CHAMPION_ACCESS_RESULT				= 300000,
		// value chosen
		GemsPackage5						= 300001,
		// value chosen
		XpHourBoost							= 300002,
		XpDayBoost							= 300003,
		// value chosen
		ChooseYourFeatureCoins56			= 300100,
		ChooseYourFeatureDailyQuests		= 300101,
		ChooseYourFeatureLockedBingoMarkers	= 300102,
		ChooseYourFeatureFacebookCalendar1x	= 300103,
		CoinsSkuId							= Coins,
		GemsSkuId							= Gems,
		RewardViaMiniGame					= MiniGame,
		// value chosen
		BoosterLose							= 300004,
		BoosterMulti						= 300005,
		BoosterWin							= 300006,
	}
}
