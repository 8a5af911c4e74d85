/*
 * Builds each popup variant through one shared UI factory, filled with fixed sample data, so each
 * can be produced on demand. Every member follows the same path. It asks _uiFactory for a popup
 * type with CreateAndInitialize and may chain configuring calls onto the result. It then either
 * returns that as a Popup<T>, where T is the popup's result type, or awaits it inside an async
 * Task. The shared field is the only state, and no member calls another, so they can run in any
 * order.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Extensions;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Arena.About;
using BRITEVEX.Arena.Arena.ClassicRoom;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts;
using BRITEVEX.Arena.Arena.LottoBonus;
using BRITEVEX.Arena.Arena.MegaBonus;
using BRITEVEX.Arena.Arena.Settings;
using BRITEVEX.Arena.Dev.UI;
using BRITEVEX.Arena.Login.UI;
using BRITEVEX.Machines.Tournamania.View;
using BRITEVEX.Machines.UI.Popups.BonusRestore;
using BRITEVEX.Machines.UI.Popups.FiveInRow;
using BRITEVEX.Machines.UI.Popups.FreeSpinsGift;
using BRITEVEX.Machines.UI.Popups.MachineUnlocked;
using BRITEVEX.Machines.UI.Popups.OutOfCoins;
using BRITEVEX.Machines.UI.Popups.ScreenLock;
using BRITEVEX.Machines.UI.Popups.ShareFreespins;
using BRITEVEX.Shared;
using BRITEVEX.Shared.ClassicRoom.Views;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Arena.Dev
{
    /// <summary>
    /// Declared without an access modifier, so the class is internal to its assembly and every
    /// member below is private. Only code inside this class can call these builders.
    /// </summary>
    class AllPopupsTest
    {
        
        /// <summary>
        /// Every member dereferences this field. It must be set before any builder runs, otherwise
        /// the first call throws a NullReferenceException.
        /// </summary>
        UIFactory _uiFactory;


        /// <summary>
        /// WithData takes two literal strings. Its return value is what the caller gets, and the
        /// declared return type shows that value is still a Popup&lt;Evtero.Unit&gt;.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> AboutPopup()
        {
            return _uiFactory.CreateAndInitialize<AboutPopup>()
                             .WithData("10", "url");
        }

        /// <summary>
        /// The bare AlreadyCollectedPopup. Each of the next five members builds the same type and
        /// chains one As... call, so one popup type yields six variants.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> AlreadyCollectedPopup()
        {
            return _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> AlreadyCollectedCouponsPopup()
        {
            return _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>()
                             .AsCoupons();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> AlreadyCollectedLottoBonusPopup()
        {
            return _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>()
                             .AsLottoBonus();
        }
        SYDENOR.Common.UI.Popup<Evtero.Unit> AlreadyCollectedMegaBonusPopup()
        {
            return _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>()
                             .AsMegaBonus();
        }

        /// <summary>
        /// The method name says Deal, but the variant chosen is whatever AsBonus sets, so go by the
        /// chained call when editing.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> AlreadyCollectedDealPopup()
        {
            return _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>()
                             .AsBonus();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> AlreadyCollectedLuckySpinsPopup()
        {
            return _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>()
                             .AsLuckySpin();
        }
        
        /// <summary>
        /// Roomlimit1 to Roomlimit4 all build ClassicRoom3ExitingGamesPopup. The first sets no
        /// count and the rest pass 1, 2 and 3 to WithMachinesCount, so RoomlimitN passes N minus 1;
        /// for example Roomlimit3Popup passes 2.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> Roomlimit1Popup()
        {
            return _uiFactory.CreateAndInitialize<ClassicRoom3ExitingGamesPopup>();
        }
        SYDENOR.Common.UI.Popup<Evtero.Unit> Roomlimit2Popup()
        {
            return _uiFactory.CreateAndInitialize<ClassicRoom3ExitingGamesPopup>().WithMachinesCount(1);
        }
        SYDENOR.Common.UI.Popup<Evtero.Unit> Roomlimit3Popup()
        {
            return _uiFactory.CreateAndInitialize<ClassicRoom3ExitingGamesPopup>().WithMachinesCount(2);
        }
        SYDENOR.Common.UI.Popup<Evtero.Unit> Roomlimit4Popup()
        {
            return _uiFactory.CreateAndInitialize<ClassicRoom3ExitingGamesPopup>().WithMachinesCount(3);
        }
        SYDENOR.Common.UI.Popup<Evtero.Unit> ClassicRoomIntroPopup()
        {
            return _uiFactory.CreateAndInitialize<ClassicRoomIntroPopup>();
        }

        /// <summary>
        /// Awaits the popup instead of returning it, which requires the value from
        /// CreateAndInitialize to be awaitable. The Task completes only after that await finishes,
        /// and the outcome is kept in the local result.
        /// </summary>
        private async Task TestLucyGiftIntroPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<GiftPopup>();
        }

        /// <summary>
        /// Builds the same GiftPopup type as the async member above but returns it unawaited,
        /// leaving the caller to decide when to await it.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> GiftPopup()
        {
            return _uiFactory.CreateAndInitialize<GiftPopup>();
        }

        /// <summary>
        /// Start of the LottoPromoPopup group: the bare type, then AsDontForget, AsNew, AsReady
        /// with a literal name, and AsSoon with an integer.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> LottoPromoPopup()
        {
            return _uiFactory.CreateAndInitialize<LottoPromoPopup>();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> LottoDontForgetPopup()
        {
            return _uiFactory.CreateAndInitialize<LottoPromoPopup>()
                             .AsDontForget();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> LottoNewPopup()
        {
            return _uiFactory.CreateAndInitialize<LottoPromoPopup>()
                             .AsNew();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> LottoReadyPopup()
        {
            return _uiFactory.CreateAndInitialize<LottoPromoPopup>()
                             .AsReady("NAMENAME");
        }

        /// <summary>
        /// The four AsSoon members differ only in the integer they pass. The plain LottoSoonPopup
        /// passes 1, and LottoSoonNPopup passes N, so LottoSoon3Popup passes 3.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> LottoSoonPopup()
        {
            return _uiFactory.CreateAndInitialize<LottoPromoPopup>()
                             .AsSoon(1);
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> LottoSoon2Popup()
        {
            return _uiFactory.CreateAndInitialize<LottoPromoPopup>()
                             .AsSoon(2);
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> LottoSoon3Popup()
        {
            return _uiFactory.CreateAndInitialize<LottoPromoPopup>()
                             .AsSoon(3);
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> LottoSoon4Popup()
        {
            return _uiFactory.CreateAndInitialize<LottoPromoPopup>()
                             .AsSoon(4);
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> MegaBonusFriendsPermissionsPopup()
        {
            return _uiFactory.CreateAndInitialize<MegaBonusFriendsPermissionsPopup>();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> MegaBonusFriendsReminderPopup()
        {
            return _uiFactory.CreateAndInitialize<MegaBonusFriendsPermissionsReminderPopup>();
        }

        /// <summary>
        /// The result type here is YesNoPopupResult rather than Evtero.Unit, so awaiting this popup
        /// yields that value. PushEnablePopup below has the same result type.
        /// </summary>
        SYDENOR.Common.UI.Popup<YesNoPopupResult> LogoutConfirmationPopup()
        {
            return _uiFactory.CreateAndInitialize<LogoutConfirmationPopup>();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> SettingsPopup()
        {
            return _uiFactory.CreateAndInitialize<SettingsPopup>();
        }

        /// <summary>
        /// The built type is SelectorPopup, despite the method name, and awaiting it yields a
        /// SelectItemModel.
        /// </summary>
        SYDENOR.Common.UI.Popup<SelectItemModel> SelectingPopup()
        {
            return _uiFactory.CreateAndInitialize<SelectorPopup>();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> WelcomePopup()
        {
            return _uiFactory.CreateAndInitialize<WelcomeScreen>();
        }


        /// <summary>
        /// The result type is nested inside ContestEndedPopup, which is why it is written as
        /// ContestEndedPopup.ContestEndedPopupResult.
        /// </summary>
        SYDENOR.Common.UI.Popup<ContestEndedPopup.ContestEndedPopupResult> ContestEndedPopup()
        {
            return _uiFactory.CreateAndInitialize<ContestEndedPopup>();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> BonusRestorePopup()
        {
            return _uiFactory.CreateAndInitialize<BonusRestorePopup>();
        }

        /// <summary>
        /// Builds FiveInRowPopup. This member and ShareFreespinsPopup both return
        /// SharingPopupResult.
        /// </summary>
        SYDENOR.Common.UI.Popup<SharingPopupResult> FiveInARowPopup()
        {
            return _uiFactory.CreateAndInitialize<FiveInRowPopup>();
        }

        /// <summary>
        /// Both free-spins members build FreeSpinsGiftPopup with the count 10 but use different
        /// calls: WithFreeSpinsCount here and WithGiftSpisCount in the next member. The second name
        /// must match the popup's member exactly as it is declared.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> FreeSpinsGiftRewardPopup()
        {
            return _uiFactory.CreateAndInitialize<FreeSpinsGiftPopup>()
                             .WithFreeSpinsCount(10);
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> FreeSpinsGiftUsualGamePopup()
        {
            return _uiFactory.CreateAndInitialize<FreeSpinsGiftPopup>()
                             .WithGiftSpisCount(10);
        }

        SYDENOR.Common.UI.Popup<MachineUnlockedPopupDestination> MachineUnlockedPopup()
        {
            return _uiFactory.CreateAndInitialize<MachineUnlockedPopup>();
        }

        /// <summary>
        /// Method names and built types cross over here: OutOfCoinsPopup builds
        /// NotEnoughCoinsPopup, while NoCardCoinsPopup below builds OutOfCoinsPopup. Both yield
        /// OutOfCoinsResult.
        /// </summary>
        SYDENOR.Common.UI.Popup<OutOfCoinsResult> OutOfCoinsPopup()
        {
            return _uiFactory.CreateAndInitialize<NotEnoughCoinsPopup>();
        }

        SYDENOR.Common.UI.Popup<OutOfCoinsResult> NoCardCoinsPopup()
        {
            return _uiFactory.CreateAndInitialize<OutOfCoinsPopup>();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> ScreenLockedPopup()
        {
            return _uiFactory.CreateAndInitialize<ScreenLockPopup>();
        }

        SYDENOR.Common.UI.Popup<SharingPopupResult> ShareFreespinsPopup()
        {
            return _uiFactory.CreateAndInitialize<ShareFreespinsPopup>();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> ClassicRoomAllGamesUnlockedPopup()
        {
            return _uiFactory.CreateAndInitialize<ClassicRoomAllGamesUnlockedPopup>();
        }

        SYDENOR.Common.UI.Popup<YesNoPopupResult> PushEnablePopup()
        {
            return _uiFactory.CreateAndInitialize<AllowNotificationsPopup>();
        }

        /// <summary>
        /// Start of the ConnectionLostPopup group: the bare popup, then one chained call each.
        /// Three calls set generic, local-connection or machine-download text, the last with a
        /// literal machine name. Two more remove cancellation or the close button.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> ConnectionLostPopup()
        {
            return _uiFactory.CreateAndInitialize<ConnectionLostPopup>();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> ConnectionLostGenericErrorPopup()
        {
            return _uiFactory.CreateAndInitialize<ConnectionLostPopup>()
                             .SetGenericErrorText();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> ConnectionLostLocalErrorPopup()
        {
            return _uiFactory.CreateAndInitialize<ConnectionLostPopup>()
                             .SetLocalConnectionErrorText();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> ConnectionLostMachineDownloadErrorPopup()
        {
            return _uiFactory.CreateAndInitialize<ConnectionLostPopup>()
                             .SetMachineDownloadErrorText("MachineName");
        }

        /// <summary>
        /// The two similarly named members below call different methods: this one
        /// WithoutCancellation, the next WithoutCloseButton. Go by the chained call, not the method
        /// name, to know which variant is built.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> ConnectionLostWithoutCloseButtonPopup()
        {
            return _uiFactory.CreateAndInitialize<ConnectionLostPopup>()
                             .WithoutCancellation();
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> ConnectionLostPopupWithoutCloseButton()
        {
            return _uiFactory.CreateAndInitialize<ConnectionLostPopup>()
                             .WithoutCloseButton();
        }

        /// <summary>
        /// All four GenericErrorPopup members share one shape: a PopupTextDescriptor built from
        /// three AppResources strings. Each passes a title resource first and a button-name
        /// resource last, and only the combination differs.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> GenericErrorSlotLocked()
        {
            return _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                             .WithText(new PopupTextDescriptor(AppResources.Popups_title_OopsWithDots,
                                                               AppResources.Popups_line_SlotoClassicIsNotAvailable,
                                                               AppResources.Popups_btnName_Ok));
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> GenericErrorMessageError()
        {
            return _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                             .WithText(new PopupTextDescriptor(AppResources.Popups_title_OopsEMark,
                                                               AppResources.Popups_message_AnErrorOccured,
                                                               AppResources.Popups_line_TryAgain_upper));
        }

        /// <summary>
        /// The expired-gift and not-collected-gift errors share the title and button. They differ
        /// only in the middle resource.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> GenericErrorGiftExpired()
        {
            return _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                             .WithText(new PopupTextDescriptor(AppResources.Popups_title_SorryEMark,
                                                               AppResources.Popups_line_GiftAlreadyExpired,
                                                               AppResources.Popups_btnName_Ok));
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> GenericErrorGiftNotCollected()
        {
            return _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                             .WithText(new PopupTextDescriptor(AppResources.Popups_title_SorryEMark,
                                                               AppResources.Popups_line_GiftCouldNotBeCollected,
                                                               AppResources.Popups_btnName_Ok));
        }

        /// <summary>
        /// The bare GenericInfoPopup. The next member adds WithOneButton with two resources and a
        /// literal third string.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> GenericInfoPopup()
        {
            return _uiFactory.CreateAndInitialize<GenericInfoPopup>();
        }

        /// <summary>
        /// The third argument is a literal rather than an AppResources entry, so it is not drawn
        /// from the resource strings.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> GenericInfoPopup2()
        {
            return _uiFactory.CreateAndInitialize<GenericInfoPopup>()
                             .WithOneButton(AppResources.Popups_btnName_Okay,
                                            AppResources.Popups_title_TakeALookMan,
                                            "LOL");
        }


        /// <summary>
        /// The text is built when this method runs. string.Format inserts the literal game name at
        /// {0} in the resource text, then \r\n and the retry line are appended, giving the
        /// formatted sentence, a line break and the retry sentence. If the resource has no {0}, the
        /// name is dropped; a higher index such as {1} throws FormatException at this call.
        /// </summary>
        SYDENOR.Common.UI.Popup<GenericPopupResult> GenericPopupDownloadErrorResumeGame()
        {
            return _uiFactory.CreateAndInitialize<GenericPopup>()
                             .WithOneButton(AppResources.Popups_btnName_Ok, AppResources.Popups_title_DownloadError)
                             .WithText($"{string.Format(AppResources.Popups_line_FailedToDownloadGame, "GameName")}\r\n{AppResources.Popups_line_PleaseTryAgainEMark}");
        }

        /// <summary>
        /// Same as the member above except for the letter casing of the literal name passed to
        /// string.Format.
        /// </summary>
        SYDENOR.Common.UI.Popup<GenericPopupResult> GenericPopupDownloadError()
        {
            return _uiFactory.CreateAndInitialize<GenericPopup>()
                             .WithOneButton(AppResources.Popups_btnName_Ok, AppResources.Popups_title_DownloadError)
                             .WithText($"{string.Format(AppResources.Popups_line_FailedToDownloadGame, "gAMEnAME")}\r\n{AppResources.Popups_line_PleaseTryAgainEMark}");
        }


        /// <summary>
        /// WithOneButton is called with four arguments here, with three in GenericInfoPopup2 and
        /// the NotImplemented members, and with two in the download members before WithText. So it
        /// has overloads, optional parameters or a params parameter that accept these counts.
        /// </summary>
        SYDENOR.Common.UI.Popup<GenericPopupResult> GenericPopup()
        {
            return _uiFactory.CreateAndInitialize<GenericPopup>()
                             .WithOneButton(AppResources.Popups_btnName_Ok,
                                            AppResources.Popups_title_OopsEMark,
                                            AppResources.Popups_sceneGenericPopup_line_SomethWentWrong,
                                            AppResources.Popups_line_PleaseTryAgainEMark);
        }

        /// <summary>
        /// The two NotImplemented members share the button and title and differ only in the third
        /// argument: a literal here, a resource in the next member.
        /// </summary>
        SYDENOR.Common.UI.Popup<GenericPopupResult> GenericPopupNotImplemented()
        {
            return _uiFactory.CreateAndInitialize<GenericPopup>()
                             .WithOneButton(AppResources.Popups_btnName_Ok,
                                            AppResources.Popups_title_NotImplemented,
                                            "Descr");
        }

        SYDENOR.Common.UI.Popup<GenericPopupResult> GenericPopupNotImplemented1()
        {
            return _uiFactory.CreateAndInitialize<GenericPopup>()
                             .WithOneButton(AppResources.Popups_btnName_Ok,
                                            AppResources.Popups_title_NotImplemented,
                                            AppResources.Popups_line_HurryUpReleaseComing);
        }

        /// <summary>
        /// MaintenanceWithTitlePopup with a message set through WithText. MaintenancePopup2 below
        /// builds the same type with no text call.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> MaintenancePopup()
        {
            return _uiFactory.CreateAndInitialize<MaintenanceWithTitlePopup>()
                             .WithText(AppResources.Popups_message_WeAreWorking);
        }

        SYDENOR.Common.UI.Popup<Evtero.Unit> MaintenancePopup2()
        {
            return _uiFactory.CreateAndInitialize<MaintenanceWithTitlePopup>();
        }

        /// <summary>
        /// ForGameAndStore takes two literal strings, the game name first and the store name
        /// second, going by the method's name.
        /// </summary>
        SYDENOR.Common.UI.Popup<Evtero.Unit> MandatoryDownloadPopup()
        {
            return _uiFactory.CreateAndInitialize<MandatoryDownloadRequiredPopup>()
                             .ForGameAndStore("GameName", "MarketName");
        }
        /// <summary>
        /// From here on, each member that has a body awaits one popup type written with its full
        /// namespace. The using directives above do not import BonusBuying, the bare Popups
        /// namespace or Popups.Tournamania. As with the gift member, each Task ends when its
        /// popup's await ends.
        /// </summary>
        private async Task TestBuyLuckySpinPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.BonusBuying.BuyLuckySpinPopup>();
        }

        private async Task TestCannotRemoveGamePopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.BonusBuying.CannotRemoveGameRightNowPopup>();
        }

        private async Task TestItsOnTheWayPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.BonusBuying.ItsOnTheWayPopup>();
        }

        private async Task TestRemoveGameInfoPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.BonusBuying.RemoveGameInfoPopup>();
        }

        private async Task TestRemoveGamePopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.BonusBuying.RemoveGamePopup>();
        }

        private async Task TestUnlockWithFacebookPopup()
        {
        }

        /// <summary>
        /// Built with no configuring call, so the popup shows only what CreateAndInitialize set up,
        /// with no sample data chained on.
        /// </summary>
        private async Task TestAreYouSurePopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.BonusBuying.AreYouSurePopup>();
        }

        private async Task TestBuyMachineUnlockPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.BonusBuying.BuyMachineUnlockPopup>();
        }

        private async Task TestBuyReplayBonusPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.BonusBuying.BuyReplayBonusPopup>();
        }

        private async Task TestItIsYoursPopup()
        {
        }

        /// <summary>
        /// Also awaited bare, and the result is kept in a local like the other async members.
        /// </summary>
        private async Task TestPaymentResultPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.BonusBuying.PaymentResultPopup>();
        }

        private async Task TestBuyPersonalOfferPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.BonusBuying.BuyPersonalOfferPopup>();
        }

        private async Task TestBuyBreakPiggyBankPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.BonusBuying.BuyBreakPiggyBankPopup>();
        }

        private async Task TestPiggyBankInfoPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.BonusBuying.PiggyBankInfoPopup>();
        }

        /// <summary>
        /// RateUsInformationPopup, RegistrationInfoDetailsPopup and StandalonePopup sit directly in
        /// the Popups namespace rather than in a sub-namespace.
        /// </summary>
        private async Task TestRateUsPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.RateUsInformationPopup>();
        }

        private async Task TestRegistrationInfoDetailsPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.RegistrationInfoDetailsPopup>();
        }

        private async Task TestStandalonePopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.StandalonePopup>();
        }

        /// <summary>
        /// The last two members await popups from the Machines UI Tournamania namespace, which
        /// differs from the Tournamania namespaces imported above.
        /// </summary>
        private async Task TestCoinsCollectedTrsPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.Tournamania.CoinsCollectedTrsPopup>();
        }

        private async Task TestTournamentWonPopup()
        {
            var result = await _uiFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.Tournamania.TournamentWonPopup>();
        }
    }
}
