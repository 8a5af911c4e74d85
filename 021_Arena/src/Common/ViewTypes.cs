/*
 * Collects into one static array the runtime types of the program's popups, screens, panels, list
 * items, overlays and animation scenes, drawn from Arena, Machines and Shared namespaces. Every
 * entry is a typeof expression, so each listed class has to be reachable at compile time through
 * one of the using directives above or a fully qualified name. The alias directive at the end
 * binds AfterFiveInRowRegistrationInfoForReminderPopup to the RegistrationInfo namespace under
 * Machines.UI.Popups, so that entry always means that class. No methods act on the array here; it
 * is a plain list of types for other code to read.
 */
using System;
using BRITEVEX.Arena.Arena.About;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Arena.ClassicRoom;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts;
using BRITEVEX.Arena.Arena.LottoBonus;
using BRITEVEX.Arena.Arena.MegaBonus;
using BRITEVEX.Arena.Arena.Settings;
using BRITEVEX.Arena.Arena.Tournamania.UI;
using BRITEVEX.Arena.Arena.Tournamania.UI.History;
using BRITEVEX.Arena.Arena.Tournamania.UI.Info;
using BRITEVEX.Arena.Arena.Tournamania.UI.Tournaments.View;
using BRITEVEX.Arena.Dev.UI;
using BRITEVEX.Arena.Login.UI;
using BRITEVEX.Arena.Panels.UI;
using BRITEVEX.Machines.Slots.Components.Promotions.LucyOnReels;
using BRITEVEX.Machines.Tournamania.View;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.Machines.UI.Popups.BonusRestore;
using BRITEVEX.Machines.UI.Popups.FiveInRow;
using BRITEVEX.Machines.UI.Popups.FreeSpinsGift;
using BRITEVEX.Machines.UI.Popups.MachineUnlocked;
using BRITEVEX.Machines.UI.Popups.MegaWin;
using BRITEVEX.Machines.UI.Popups.OutOfCoins;
using BRITEVEX.Machines.UI.Popups.RegistrationInfo;
using BRITEVEX.Machines.UI.Popups.ScreenLock;
using BRITEVEX.Machines.UI.Popups.ShareFreespins;
using BRITEVEX.Shared.BannerInLobby.View;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Boosters.Views;
using BRITEVEX.Shared.ClassicRoom.Views;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.EmailReminder;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Gifts.View.FriendsPicker;
using BRITEVEX.Shared.PiggyBank.View;
using BRITEVEX.Shared.Tournamania.Views;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Friends;
using BRITEVEX.Shared.Friends.UI;
using BRITEVEX.Shared.InApp.Views;
using BRITEVEX.Shared.LevelUp;
using BRITEVEX.Shared.LuckySpin.View;
using BRITEVEX.Shared.Machines.Views;
using BRITEVEX.Shared.Machines.Views.GameIcon;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Shared.PersonalOffers.View;
using BRITEVEX.Shared.RateUs;
using BRITEVEX.Shared.RegistrationReminders.Views;
using BRITEVEX.Shared.TotalRewardsSocial.UI;
using AfterFiveInRowRegistrationInfoForReminderPopup = BRITEVEX.Machines.UI.Popups.RegistrationInfo.AfterFiveInRowRegistrationInfoForReminderPopup;

namespace BRITEVEX.Arena
{
	/// <summary>
	/// Static holder only, with no instances and no logic; its sole member is built by a field
	/// initializer the first time the class is touched. Adding a view means adding its typeof entry
	/// to the array and, where its namespace is not yet imported, a using directive or a fully
	/// qualified name. If two imported namespaces held classes of the same simple name, an
	/// unqualified typeof would become ambiguous and stop the build.
	/// </summary>
	public static class ViewTypes
	{
		/// <summary>
		/// Entries keep their written order, so InfoPage1View comes after InfoPage6View, and blank
		/// lines only group entries visually. BigWinPopup and MegaWinPopup appear fully qualified
		/// for Game276 and Game282 and again unqualified further down. The qualified entries name
		/// those game-specific classes, while the unqualified ones resolve through the using
		/// directives, giving separate types with the same simple names. The field is public and
		/// not readonly, so any code can replace the array or overwrite its slots, and every reader
		/// then sees the change.
		/// </summary>
		public static Type[] ViewTypesArray = new Type[]
		{
			typeof(AboutPopup),
			typeof(ArenaPanel),
			typeof(ClassicRoom3ExitingGamesPopup),
			typeof(ClassicRoomButton),
			typeof(ClassicRoomIntroPopup),
			typeof(ClassicRoomLoadingScreen),
			typeof(FreeSpinsOverlay),
			typeof(GiftListItem),
			typeof(GiftPopup),
			typeof(UserBonusListItem),

			typeof(LottoBallAnimation),
			typeof(LottoBonusScreen),
			typeof(LottoPromoPopup),

			typeof(MegaBonusFriendsPermissionsPopup),
			typeof(MegaBonusFriendsPermissionsReminderPopup),
			typeof(MegaBonusScreen),

			typeof(LogoutConfirmationPopup),
			typeof(SettingsContentPanel),
			typeof(SettingsPopup),

			typeof(TournamaniaPopup),

			typeof(HistoryItem),

			typeof(InfoPage2View),
			typeof(InfoPage3View),
			typeof(InfoPage4View),
			typeof(InfoPage5View),
			typeof(InfoPage6View),
			typeof(InfoPage1View),

			typeof(TournamentHeaderItem),
			typeof(TournamentItem),

			typeof(SelectorItem),
			typeof(SelectorPopup),
			typeof(ServicePopup),
			typeof(ServicePopupContent),
			typeof(LoadingScreen),
			typeof(LoginScreen),
			typeof(WelcomeScreen),
			typeof(BottomCoinsAnimationScene),
			typeof(BottomPanel),
			typeof(CoinsAnimationScene),
			typeof(CoinsAnimationTrsScene),
			typeof(TopPanel),

			typeof(LucyOnReelsPromotionPopup),

			typeof(BRITEVEX.Machines.Slots.Games.Game276.MegaWin.BigWinPopup),
			typeof(BRITEVEX.Machines.Slots.Games.Game276.MegaWin.MegaWinPopup),

			typeof(BRITEVEX.Machines.Slots.Games.Game282.MegaWin.BigWinPopup),
			typeof(BRITEVEX.Machines.Slots.Games.Game282.MegaWin.MegaWinPopup),

			typeof(ContestEndedPopup),
			typeof(StandaloneIntroPopup),
			typeof(SwitchGameIcon),
			typeof(TournamaniaAllPrizeItem),
			typeof(TournamaniaGamePanel),
			typeof(TournamaniaGenericPopup),
			typeof(TournamaniaOnTubeIcon),
			typeof(TournamaniaPlayerIcon),
			typeof(TournamaniaTopUser),
			typeof(AliceMachineBottomPanel),
			typeof(BonusBottomPanel),
			typeof(MachineBottomPanel),
			typeof(BonusRestorePopup),
			typeof(FiveInRowPopup),
			typeof(FreeSpinsGiftPopup),
			typeof(MachineUnlockedPopup),
			typeof(BigWinPopup),
			typeof(MegaWinPopup),
			typeof(MegaWinWithSharePopup),
			typeof(NotEnoughCoinsPopup),
			typeof(OutOfCoinsPopup),
			typeof(AfterFiveInRowRegistrationInfoForReminderPopup),
			typeof(AfterLevelUpRegistrationInfoWithDevicesPopup),
			typeof(ScreenLockPopup),
			typeof(ShareFreespinsPopup),

			typeof(FeaturedGameInsideBanner),
			typeof(LobbyBanner),
			typeof(LobbyBannerIndicator),
			typeof(BenefitsTooltip),
			typeof(BoostersTutorialArrow),
			typeof(ClassicRoomAllGamesUnlockedPopup),
			typeof(AllowNotificationsPopup),
			typeof(ConnectionLostPopup),
			typeof(GenericErrorPopup),
			typeof(GenericInfoPopup),
			typeof(GenericPopup),
			typeof(MaintenanceWithTitlePopup),
			typeof(MandatoryDownloadRequiredPopup),
			typeof(NotificationsConfirmationPopup),
			typeof(ServerUnderMaintenancePopup),
			typeof(RenvatraUpdateAvailablePopup),
			typeof(SmallGenericPopup),
			typeof(UnderMaintenancePopup),
			typeof(SpinnerOverlay),
			typeof(SpinnerOverlayWithText),
			typeof(EmailReminderPopup),
			typeof(BragToFriendsPopup),
			typeof(FriendsContent),
			typeof(FriendsLeadersPopup),
			typeof(FriendsListItem),
			typeof(InviteYourFriendsPopup),
			typeof(LeadersListItem),
			typeof(AddFriendsPopup),
			typeof(AlreadyCollectedPopup),
			typeof(AlreadySentPopup),
			typeof(CoinsCollectedPopup),
			typeof(CollectAllPopup),
			typeof(CollectInStandaloneModePopup),
			typeof(CollectLimitPopup),
			typeof(LucyGiftIntroPopup),
			typeof(Slider),
			typeof(SliderContainer),
			typeof(FriendsPickerListItem),
			typeof(FriendsPickerPopup),
			typeof(FriendsPickerSeparator),
			typeof(SquareCloseButton),
			typeof(GenericLevelUpPopup),
			typeof(GoldenLevelUpPopup),
			typeof(LevelUpCoins),
			typeof(LevelUpPopup),
			typeof(BuyLuckySpinPopup),
			typeof(CannotRemoveGamePopup),
			typeof(ItsOnTheWayPopup),
			typeof(RemoveGameInfoPopup),
			typeof(RemoveGamePopup),
			typeof(UnlockWithFacebookPopup),
			typeof(GameIconView),
			typeof(IconLoadingView),
			typeof(LockLevelOverlay),
			typeof(RoomDivider),
			typeof(AreYouSurePopup),
			typeof(BoosterScene),
			typeof(BuyMachineUnlockPopup),
			typeof(BuyReplayBonusPopup),
			typeof(ItIsYoursPopup),
			typeof(PaymentPagePopup),
			typeof(PaymentResultPopup),
			typeof(SuccessPaymentPopup),
			typeof(BuyPersonalOfferPopup),
			typeof(BuyBreakPiggyBankPopup),
			typeof(PiggyBankInfoPopup),
			typeof(RateUsPopup),
			typeof(RegistrationInfoDetailsPopup),
			typeof(RegistrationInfoForReminderPopup),
			typeof(RegistrationInfoForSharingPopup),
			typeof(RegistrationInfoPopup),
			typeof(RegistrationInfoWithDevicesPopup),
			typeof(StandalonePopup),
			typeof(CoinsCollectedTRSPopup),
			typeof(SocialIntroPopup),
			typeof(TournamentWonPopup),
		};
	}
}
