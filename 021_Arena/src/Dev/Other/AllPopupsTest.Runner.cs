/*
 * Dev routine that shows a fixed list of popups one after another through the service popup
 * controller, each popup built by its own creation method. Each step awaits the previous popup's
 * show call before creating the next one. The run ends early once that controller's StopToken is
 * cancelled.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Arena.Dev {
    partial class AllPopupsTest {
        private readonly ControllerBase servicePopupController;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IViewContext viewContext;

        /// <summary>
        /// servicePopupController supplies both the cancellation token and the CreateAndShowPopup
        /// call; the overlay factory and view context are passed to that call for every popup.
        /// </summary>
        public AllPopupsTest(ControllerBase servicePopupController, IOverlayFactory overlayFactory, UIFactory uiFactory, IViewContext viewContext) {
            this.servicePopupController = servicePopupController;
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
            this.viewContext = viewContext;
        }

        /// <summary>
        /// Popups appear strictly in the order listed, because each Show is awaited before the next
        /// starts. Passing lambdas defers creation, so a popup is built only if Show goes on to
        /// display it. Once the token is cancelled, the remaining calls return at once without
        /// building anything, so stopping the controller ends the whole run quietly.
        /// </summary>
        public async Task TestAllPopups() {
            await Show(() => CreateNewsletterPopup());
            await Show(() => CreateRenvatraUpdateAvailableMandatoryPopup());
            await Show(() => CreateRenvatraUpdateAvailableOptionalPopup());
            await Show(() => CreateGenericPopup());
            await Show(() => CreateErrorPopup());
            await Show(() => CreateUnderMaintenancePopup());
            await Show(() => CreateEmailReminderPopup());
            await Show(() => BragToFriendsPopup());
            await Show(() => CreateFriendsLeadersPopup());
            await Show(() => CreateInviteYourFriendsPopup());
            await Show(() => CreateAddFriendsPopup());
            await Show(() => CreateAlreadySentPopup());
            await Show(() => CreateCoinsCollectedAreWaitingPopup());
            await Show(() => CreateCoinsCollectedStatusPopup());
            await Show(() => CreateCollectAllPopup());
            await Show(() => CreateCollectInStandaloneModePopup());
            await Show(() => CreateCannotCollectLimitPopup());
            await Show(() => CreateCollectLimitPopup());
            await Show(() => CreateSendLimitPopup());
            await Show(() => CreateCollectAllLimitPopup());
            await Show(() => CreateFriendsPickerPopup());
            await Show(() => CreateFriendsPickerInviteFriendsPopup());
            await Show(() => CreateFriendsPickerSendGiftsBackPopup());
            await Show(() => CreateFriendsPickerSendGiftsPopup());
            await Show(() => CreateLucyGiftIntroPopup());
            await Show(() => CreateBuyLuckySpinPopup());
            await Show(() => CreateCannotRemoveGamePopup());
            await Show(() => CreateItsOnTheWayPopup());
            await Show(() => CreateItsOnTheWayDownloadRequiredPopup());
            await Show(() => CreateItsOnTheWayDownloadRequiredOn3GPopup());
            await Show(() => CreateItsOnTheWayUpdateAvailablePopup());
            await Show(() => CreateRemoveGameInfoPopup());
            await Show(() => CreateRemoveGamePopup());
            await Show(() => CreateConfirmPaymentPopup());
            await Show(() => CreateReplayBonusPopup());
            await Show(() => CreateReplayBonusPopupWith2Chance());
            await Show(() => CreateReplayBonusPopupWithoutQuestion());
            await Show(() => CreateReplayBonusPopupWithCoins());
            await Show(() => CreateReplayBonusPopupWithCost());
            await Show(() => CreateReplayBonusPopupWithFormula());
            await Show(() => CreatePaymentResultPopupAsSuccessBuyGoldenSpin());
            await Show(() => CreatePaymentResultPopupAsSuccessBuyMegaBonus());
            await Show(() => CreatePaymentResultPopupAsSuccessCredited());
            await Show(() => CreatePaymentResultPopupAsSuccessUnlocked());
            await Show(() => CreatePaymentResultPopupAsSuccess2ndChance());
            await Show(() => CreatePaymentResultPopupAsSuccessPiggybank());
            await Show(() => CrearePaymentResultPopupAsSuccessOoops());
            await Show(() => CreatePersonalOfferPopup());
            await Show(() => CreateBreakPiggyBankPopup());
            await Show(() => CreatePiggyBankInfoPopup_NonEmpty());
            await Show(() => CreateRateUsPopup());
            await Show(() => CreateRegistrationInfoDetailsPopup());
            await Show(() => CreateRegistrationInfoPopupStandalone());
            await Show(() => CreateRegistrationInfoPopupStandaloneWithBonus());
            await Show(() => CreateCoinsCollectedTRSPopupStatusRocket());
            await Show(() => CreateCoinsCollectedTRSPopupStatusSpaceCraft());
            await Show(() => CreateCoinsCollectedTRSPopupStatusVisitor());
            await Show(() => CreateCoinsCollectedTRSPopupStatusFastSpinStarter());
            await Show(() => CreateCoinsCollectedTRSPopupStatusFastSpinSpecialist());
            await Show(() => CreateCoinsCollectedTRSPopupStatusFastSpinMaster());
            await Show(() => CreateTournamentWonPopup());
        }

        /// <summary>
        /// Cancellation is checked only before a popup is created. Once the check passes, the
        /// popup's lifetime is governed by CreateAndShowPopup, and this method returns when that
        /// call's task completes.
        /// </summary>
        private async Task Show<T>(Func<Popup<T>> createPopup) {
            if (servicePopupController.StopToken.IsCancellationRequested)
                return;
            await servicePopupController.CreateAndShowPopup(_overlayFactory, createPopup, viewContext);
        }
    }
}
