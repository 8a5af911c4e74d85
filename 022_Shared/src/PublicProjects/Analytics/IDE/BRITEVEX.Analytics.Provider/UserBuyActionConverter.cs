/*
 * Translates purchase entry points into the BuyActionSource values reported by the buy-action
 * analytics events. One overload maps TransactionSourceType case by case and the other maps
 * payment page tabs; both are pure switches with no state. Most transaction sources map to the
 * BuyActionSource member of the same name, but several are renamed and a few share one target, so
 * the reported source can be coarser than the transaction source. Any value without a case,
 * including a TransactionSourceType member added later, falls through to BuyActionSource.Unknown
 * without error, so a new source needs its own case here to be reported distinctly.
 */
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.Payments.API.Analytics
{
	public static class UserBuyActionConverter
	{
		/// <summary>
		/// Returns the analytics source for a transaction source. For example, NotEnoughMoneyDialog
		/// hits the OutOfMoney case and yields BuyActionSource.OutOfMoney. BuyActionEvents casts
		/// the result to int for the event payload, so the numeric values of BuyActionSource, not
		/// these names, are what reach the event.
		/// </summary>
		public static BuyActionSource Convert(TransactionSourceType transactionSourceType)
		{
			switch (transactionSourceType)
			{
				// The plain buy-coins button is reported as Client rather than under its own name.
				case TransactionSourceType.BuyCoinsButton:
					return BuyActionSource.Client;

				// Both not-enough dialogs collapse into OutOfMoney, so the two cannot be told
				// apart in the reported source.
				case TransactionSourceType.NotEnoughCoinsDialog:
				case TransactionSourceType.NotEnoughMoneyDialog:
					return BuyActionSource.OutOfMoney;

				// The Dialog suffix is dropped here, and BuyMachineUnlockDialog below becomes
				// UnlockMachine.
				case TransactionSourceType.ReplayBonusDialog:
					return BuyActionSource.ReplayBonus;

				case TransactionSourceType.BuyMachineUnlockDialog:
					return BuyActionSource.UnlockMachine;

				// GoldenSpinMegaBonus is reported as GoldSpin, while GoldenSpinAreYouSure further
				// down keeps its full name.
				case TransactionSourceType.GoldenSpinMegaBonus:
					return BuyActionSource.GoldSpin;

				// Personalized offers are reported as PoDialog.
				case TransactionSourceType.PersonalizedOffer:
					return BuyActionSource.PoDialog;

				case TransactionSourceType.InApp:
					return BuyActionSource.InApp;

				// PiggyBankDialog becomes PiggyBank; the other piggy bank sources below each keep
				// a separate value.
				case TransactionSourceType.PiggyBankDialog:
					return BuyActionSource.PiggyBank;

				// LobbyBanner and the MobileBanner case further down both return MobileBanner, so
				// lobby banner and mobile banner purchases are reported identically.
				case TransactionSourceType.LobbyBanner:
					return BuyActionSource.MobileBanner;

				// The after-purchase mini game and its intro share MGAP, while the personal-offer
				// variant below has its own MGAPO value.
				case TransactionSourceType.MiniGameAfterPurchase:
				case TransactionSourceType.MiniGameAfterPurchaseIntro:
					return BuyActionSource.MGAP;

				case TransactionSourceType.MiniGameAfterPersonalOffer:
					return BuyActionSource.MGAPO;

				case TransactionSourceType.CollectAll:
					return BuyActionSource.CollectAll;

				case TransactionSourceType.HRPowerPopup:
					return BuyActionSource.HRPowerPopup;

				// RenewBooster is reported under the differently named TimeIsUp.
				case TransactionSourceType.RenewBooster:
					return BuyActionSource.TimeIsUp;

				case TransactionSourceType.MobileBanner:
					return BuyActionSource.MobileBanner;

				case TransactionSourceType.BoostMe:
					return BuyActionSource.BoostMe;

				case TransactionSourceType.BoostersPurchaseSuccessful:
					return BuyActionSource.BoostersPurchaseSuccessful;

				case TransactionSourceType.McaLeftBoosters:
					return BuyActionSource.McaLeftBoosters;

				case TransactionSourceType.McaLeftBuyCoins:
					return BuyActionSource.McaLeftBuyCoins;

				// The target name differs from the source: McaLeftPiggy becomes McaLeftPiggyBank.
				case TransactionSourceType.McaLeftPiggy:
					return BuyActionSource.McaLeftPiggyBank;

				case TransactionSourceType.LottoBonusPremium:
					return BuyActionSource.LottoBonusPremium;

				case TransactionSourceType.LottoBonusPremiumAreYouSure:
					return BuyActionSource.LottoBonusPremiumAreYouSure;

				case TransactionSourceType.GcpStoreBonusBanner:
					return BuyActionSource.GcpStoreBonusBanner;

				case TransactionSourceType.McaLeftStoreBonus:
					return BuyActionSource.McaLeftStoreBonus;

				// The Gcp prefix and Banner suffix are dropped, so this returns GiftAfterPurchase.
				case TransactionSourceType.GcpGiftAfterPurchaseBanner:
					return BuyActionSource.GiftAfterPurchase;

				case TransactionSourceType.GoldenSpinAreYouSure:
					return BuyActionSource.GoldenSpinAreYouSure;

				case TransactionSourceType.PiggyBankAfterOutOfCoins:
					return BuyActionSource.PiggyBankAfterOutOfCoins;

				case TransactionSourceType.PiggyBankPanel:
					return BuyActionSource.PiggyBankPanel;

				case TransactionSourceType.MegaBonusBoostMePopup:
					return BuyActionSource.MegaBonusBoostMePopup;

				case TransactionSourceType.PromoCode:
					return BuyActionSource.PromoCode;

                // Promo codes coming from an in-app source stay separate from plain PromoCode.
                case TransactionSourceType.PromoCodeFromInApp:
                    return BuyActionSource.PromoCodeFromInApp;

                case TransactionSourceType.SecondCurrencyBalanceButton:
					return BuyActionSource.SecondCurrencyBalanceButton;

				// The second-currency shortage is reported as NotEnoughGems.
				case TransactionSourceType.NotEnoughSecondCurrency:
					return BuyActionSource.NotEnoughGems;

				case TransactionSourceType.BottomBarButton:
					return BuyActionSource.BottomBarButton;

				case TransactionSourceType.InAppOpenPaymentPageGems:
					return BuyActionSource.InAppOpenPaymentPageGems;

				case TransactionSourceType.CashbackButton:
					return BuyActionSource.CashbackButton;

				case TransactionSourceType.SlotoClubArena:
					return BuyActionSource.SlotoClubArena;

				case TransactionSourceType.PaymentPageUpdatedPopup:
					return BuyActionSource.PaymentPageUpdatedPopup;

				case TransactionSourceType.PiggyBankOutOfCoinsBestValueFlow:
					return BuyActionSource.PiggyBankOutOfCoinsBestValueFlow;

				case TransactionSourceType.PiggyBankOutOfCoinsOnlyPiggyFlow:
					return BuyActionSource.PiggyBankOutOfCoinsOnlyPiggyFlow;

				case TransactionSourceType.Deeplink:
					return BuyActionSource.Deeplink;

				case TransactionSourceType.RestoreYourBalance:
					return BuyActionSource.RestoreYourBalance;

				case TransactionSourceType.HotTodayInApp:
					return BuyActionSource.HotTodayInApp;

				case TransactionSourceType.ROOGFarmDog:
					return BuyActionSource.ROOGFarmDog;

				case TransactionSourceType.ROOGFarmDogProgress:
					return BuyActionSource.ROOGFarmDogProgress;

				case TransactionSourceType.ROOGChallengesExtraSpins:
					return BuyActionSource.ROOGChallengesExtraSpins;

				case TransactionSourceType.ROOGGemsMissionsPowerUp:
					return BuyActionSource.ROOGGemsMissionsPowerUp;

				case TransactionSourceType.ROOGHeroesCooldown:
					return BuyActionSource.ROOGHeroesCooldown;

				case TransactionSourceType.ROOGSaveTimeMachine:
					return BuyActionSource.ROOGSaveTimeMachine;

                // From here on, several features appear twice, once plain and once with the ROOG
                // prefix. Each copy keeps its own BuyActionSource value, for example Civil3Guard
                // and ROOGCivil3Guard.
                case TransactionSourceType.Civil3Guard:
                    return BuyActionSource.Civil3Guard;

                case TransactionSourceType.Civil3GuardProgress:
                    return BuyActionSource.Civil3GuardProgress;

                case TransactionSourceType.ROOGCivil3Guard:
                    return BuyActionSource.ROOGCivil3Guard;

                case TransactionSourceType.ROOGCivil3GuardProgress:
                    return BuyActionSource.ROOGCivil3GuardProgress;

				case TransactionSourceType.BallinkoDeluxe:
                    return BuyActionSource.BallinkoDeluxe;

				case TransactionSourceType.BallinkoDeluxeAreYouSure:
                    return BuyActionSource.BallinkoDeluxeAreYouSure;

				case TransactionSourceType.LeprechaunInfo:
                    return BuyActionSource.LeprechaunInfo;

                case TransactionSourceType.SnakeShield:
                    return BuyActionSource.SnakeShield;

                case TransactionSourceType.ROOGSnakeShield:
                    return BuyActionSource.ROOGSnakeShield;

				case TransactionSourceType.The69FunGameManiaForGems:
					return BuyActionSource.The69FunGameManiaForGems;

				case TransactionSourceType.The69FunBlondsForGems:
					return BuyActionSource.The69FunBlondsForGems;

				case TransactionSourceType.ROOGThe69FunGameManiaForGems:
					return BuyActionSource.ROOGThe69FunGameManiaForGems;

				case TransactionSourceType.ROOGThe69FunBlondsForGems:
					return BuyActionSource.ROOGThe69FunBlondsForGems;

				case TransactionSourceType.The69FunGirlsForFunPoints:
					return BuyActionSource.The69FunGirlsForFunPoints;

				case TransactionSourceType.The69FunGameManiaForFunPoints:
					return BuyActionSource.The69FunGameManiaForFunPoints;

				case TransactionSourceType.The69FunGirlsUpgradeForFunPoints:
					return BuyActionSource.The69FunGirlsUpgradeForFunPoints;

				case TransactionSourceType.The69FunGameManiaUpgradeForFunPoints:
					return BuyActionSource.The69FunGameManiaUpgradeForFunPoints;

                // Unlike the other ROOG cases, ROOGGiftCards loses its prefix and is reported as
                // AdditionalGiftCards.
                case TransactionSourceType.ROOGGiftCards:
                    return BuyActionSource.AdditionalGiftCards;

                case TransactionSourceType.HiddenObjectExtraTime:
                    return BuyActionSource.HiddenObjectExtraTime;

                case TransactionSourceType.ROOGHiddenObjectExtraTime:
                    return BuyActionSource.ROOGHiddenObjectExtraTime;

                case TransactionSourceType.ShinySlotoCityGameExtraPicks:
                    return BuyActionSource.ShinySlotoCityGameExtraPicks;

                case TransactionSourceType.ROOGShinySlotoCityGameExtraPicks:
                    return BuyActionSource.ROOGShinySlotoCityGameExtraPicks;

				case TransactionSourceType.BallinkoHeatDeluxe:
					return BuyActionSource.BallinkoHeatDeluxe;

				case TransactionSourceType.BallinkoHeatDeluxeAreYouSure:
					return BuyActionSource.BallinkoHeatDeluxeAreYouSure;

				case TransactionSourceType.ShinyTVGameExtraPicks:
					return BuyActionSource.ShinyTVGameExtraPicks;

				case TransactionSourceType.ROOGShinyTVGameExtraPicks:
					return BuyActionSource.ROOGShinyTVGameExtraPicks;

				case TransactionSourceType.ClansMascot:
				return BuyActionSource.ClansMascot;

				case TransactionSourceType.ROOGClansMascot:
				return BuyActionSource.ROOGClansMascot;

                case TransactionSourceType.ShinyCelebrationsGameExtraPicks:
                    return BuyActionSource.ShinyCelebrationsGameExtraPicks;

                case TransactionSourceType.ROOGShinyCelebrationsGameExtraPicks:
                    return BuyActionSource.ROOGShinyCelebrationsGameExtraPicks;

				case TransactionSourceType.ROOGBoosterBonusEpisodes2:
					return BuyActionSource.ROOGBoosterBonusEpisodes2;

				case TransactionSourceType.AstrologyAirEvent:
				return BuyActionSource.AstrologyAirEvent;

				case TransactionSourceType.AstrologyGameMania:
				return BuyActionSource.AstrologyGameMania;

				case TransactionSourceType.AstrologyOneWeekFireEvent:
				return BuyActionSource.AstrologyOneWeekFireEvent;

				case TransactionSourceType.AstrologyOneWeekGameMania:
				return BuyActionSource.AstrologyOneWeekGameMania;

				case TransactionSourceType.ROOGAstrologyOneWeekFireEvent:
				return BuyActionSource.ROOGAstrologyOneWeekFireEvent;

				case TransactionSourceType.ROOGAstrologyOneWeekGameMania:
				return BuyActionSource.ROOGAstrologyOneWeekGameMania;

				case TransactionSourceType.AstrologyFireEventUpgrade:
				return BuyActionSource.AstrologyFireEventUpgrade;

				case TransactionSourceType.AstrologyGameManiaUpgrade:
				return BuyActionSource.AstrologyGameManiaUpgrade;

				// The tap game source is reported as SilverLion2Premium.
				case TransactionSourceType.SilverLion2TapGame:
				return BuyActionSource.SilverLion2Premium;

				case TransactionSourceType.CasinoGuard:
				return BuyActionSource.CasinoGuard;

				// Unlisted values, including any future enum member, end here. Returning Unknown
				// rather than throwing keeps event building from failing, but the real source is
				// not reported.
				default:
					return BuyActionSource.Unknown;
			}
		}

		/// <summary>
		/// Maps a payment page tab to a source: Coins gives BuyCoinsPaymentPage, Boosters gives
		/// BuyBoostersPaymentPage, and every other tab gives Unknown.
		/// </summary>
		public static BuyActionSource Convert(PaymentPageTabs tab)
		{
			switch (tab)
			{
				case PaymentPageTabs.Coins:
					return BuyActionSource.BuyCoinsPaymentPage;

				case PaymentPageTabs.Boosters:
					return BuyActionSource.BuyBoostersPaymentPage;

				default:
					return BuyActionSource.Unknown;
			}
		}
	}
}
