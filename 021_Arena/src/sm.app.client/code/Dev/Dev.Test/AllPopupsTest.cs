/*
 * Walks through a series of game popups in a fixed order. TestAllPopups awaits one test method
 * after another. Each test that has a body asks the UI factory to show a popup by type and name,
 * then awaits that popup's WaitForPopestClosed task. Because every step is awaited before the next
 * one starts, this class never has two of its popups open at once, and the run moves on only after
 * each shown popup closes. The constructor keeps the four dependencies it receives in fields.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Arena.Common.Views.Overlays;
using SYDENOR.Common;
using BRITEVEX.Arena.Popups;
using BRITEVEX.Shared.Common.Models.Overlays;
using BRITEVEX.Shared.Localization;
using BRITEVEX.Shared.Service.Models;
using BRITEVEX.Arena.Common;
using BRITEVEX.Shared.ContentManagement.Models;


namespace BRITEVEX.Arena.Dev
{
    class AllPopupsTest
    {
        private ControllerBase servicePopupController;
        private IViewContext viewContext;
        private IOverlayFactory _overlayFactory;
        /// <summary>
        /// Every test with a body calls ShowSMPopup on this factory. It must be non-null by the
        /// time TestAllPopups reaches TestSelectorPopup, the first such test, or that call throws a
        /// NullReferenceException.
        /// </summary>
        private UIFactory _uiFactory;

        /// <summary>
        /// Stores the arguments as given, with no null checks. A missing dependency therefore
        /// surfaces only when a test first dereferences it, not when the object is built.
        /// </summary>
        public AllPopupsTest(ControllerBase servicePopupController, IOverlayFactory _overlayFactory, UIFactory _uiFactory, IViewContext viewContext)
        {
            this.viewContext = viewContext;
            this.servicePopupController = servicePopupController;
            this._overlayFactory = _overlayFactory;
            this._uiFactory = _uiFactory;
        }

        /// <summary>
        /// Runs the tests strictly in the listed order, so reordering these awaits changes which
        /// popup appears when. If any step throws, the exception propagates out of this task and
        /// the remaining tests do not run. A test with an empty body completes synchronously, so
        /// the run passes straight through it to the next step.
        /// </summary>
        public async System.Threading.Tasks.Task TestAllPopups()
        {
            await TestAboutPopup();
            await TestAlreadyCollectedPopup();
            await TestClassicRoom3ExitingGamesPopup();
            await TestClassicRoomIntroPopup();
            await TestGiftPopup();
            await TestLottoBonusScreen();
            await TestLottoPromoPopup();
            await TestMegaBonus();
            await TestLogoutConfirmationPopup();
            await TestSettingsPopup();
            await TestSelectorPopup();
            await TestServicePopup();
            await TestWelcomeScreen();
            await TestScatterMinigamePopup();
            await TestContestEndedPopup();
            await TestBonusRestorePopup();
            await TestEndFreeSpinPopup();
            await TestFiveInRowPopup();
            await TestFreeSpinsGiftPopup();
            await TestMachineUnlockedPopup();
            await TestMultiplyWinPopup();

            await TestNotEnoughCoinsPopup();
            await TestOutOfCoinsPopup();
            await TestPaytablePopup();
            await TestScreenLockPopup();
            await TestShareFreespinsPopup();
            await TestStartFreeSpinPopup();
            await TestStartSlotPopup();
            await TestClassicRoomAllGamesUnlockedPopup();


            await TestAllowNotificationsPopup();
            await TestConnectionLostPopup();
            await TestGenericErrorPopup();
            await TestGenericInfoPopup();
            await TestGenericPopup();
            await TestMaintenanceWithTitlePopup();
            await TestMandatoryDownloadRequiredPopup();
            await TestNotificationsConfirmationPopup();
            await TestServerUnderMaintenancePopup();
            await TestRenvatraUpdateAvailablePopup();
            await TestSmallGenericPopup();
            await TestUnderMaintenancePopup();
            await TestEmailReminderPopup();
            await TestBragToFriendsPopup();
            await TestFriendsLeadersPopup();
            await TestInviteYourFriendsPopup();
            await TestAddFriendsPopup();
            await TestAlreadySentPopup();
            await TestCoinsCollectedPopup();
            await TestCollectAllPopup();
            await TestCollectInStandaloneModePopup();
            await TestCollectLimitPopup();
            await TestFriendsPickerPopup();
           }

        private async System.Threading.Tasks.Task TestAboutPopup()
        {
        }

        private async System.Threading.Tasks.Task TestAlreadyCollectedPopup()
        {
        }

        private async System.Threading.Tasks.Task TestClassicRoom3ExitingGamesPopup()
        {
        }

        private async System.Threading.Tasks.Task TestClassicRoomIntroPopup()
        {
        }

        private async System.Threading.Tasks.Task TestGiftPopup()
        {
        }

        private async System.Threading.Tasks.Task TestLottoBonusScreen()
        {
        }

        private async System.Threading.Tasks.Task TestLottoPromoPopup()
        {
        }

        private async System.Threading.Tasks.Task TestMegaBonus()
        {
        }

        private async System.Threading.Tasks.Task TestLogoutConfirmationPopup()
        {
        }

        private async System.Threading.Tasks.Task TestSettingsPopup()
        {
        }

        private async System.Threading.Tasks.Task TestSelectorPopup()
        {
            // Both the type argument and the name string go to the factory. Every call in this
            // class passes the type's own name as the string, and a new test should keep that
            // pairing.
            SelectorPopup popup = _uiFactory.ShowSMPopup<SelectorPopup>("SelectorPopup");
            // Awaiting here holds TestAllPopups at this step until the task from
            // WaitForPopestClosed completes. This keeps the next popup from being shown on top of
            // this one.
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestServicePopup()
        {
            // Follows the same show-then-wait steps as the selector test, with ServicePopup as
            // both type and name.
            ServicePopup popup = _uiFactory.ShowSMPopup<ServicePopup>("ServicePopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestWelcomeScreen()
        {
        }

        private async System.Threading.Tasks.Task TestScatterMinigamePopup()
        {
        }

        private async System.Threading.Tasks.Task TestContestEndedPopup()
        {
        }

        private async System.Threading.Tasks.Task TestBonusRestorePopup()
        {
        }

        private async System.Threading.Tasks.Task TestEndFreeSpinPopup()
        {
        }

        private async System.Threading.Tasks.Task TestFiveInRowPopup()
        {
        }

        private async System.Threading.Tasks.Task TestFreeSpinsGiftPopup()
        {
        }

        private async System.Threading.Tasks.Task TestMachineUnlockedPopup()
        {
        }

        private async System.Threading.Tasks.Task TestMultiplyWinPopup()
        {
        }

        private async System.Threading.Tasks.Task TestNotEnoughCoinsPopup()
        {
            // Nothing is set on the returned popup before waiting. Only the generic type and the
            // name string reach the factory.
            QuestionPopup popup = _uiFactory.ShowSMPopup<QuestionPopup>("QuestionPopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestOutOfCoinsPopup()
        {
            // Makes exactly the same call as TestNotEnoughCoinsPopup, so these two steps differ
            // only in their position in the run order.
            QuestionPopup popup = _uiFactory.ShowSMPopup<QuestionPopup>("QuestionPopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestPaytablePopup()
        {
        }

        private async System.Threading.Tasks.Task TestScreenLockPopup()
        {
        }

        private async System.Threading.Tasks.Task TestShareFreespinsPopup()
        {
        }

        private async System.Threading.Tasks.Task TestStartFreeSpinPopup()
        {
        }

        private async System.Threading.Tasks.Task TestStartSlotPopup()
        {
        }

        private async System.Threading.Tasks.Task TestClassicRoomAllGamesUnlockedPopup()
        {
            // Shows the popup by its own type name and waits for it to close before
            // TestAllowNotificationsPopup runs.
            ClassicRoomAllGamesUnlockedPopup popup = _uiFactory.ShowSMPopup<ClassicRoomAllGamesUnlockedPopup>("ClassicRoomAllGamesUnlockedPopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestAllowNotificationsPopup()
        {
        }

        private async System.Threading.Tasks.Task TestConnectionLostPopup()
        {
        }

        private async System.Threading.Tasks.Task TestGenericErrorPopup()
        {
            // Eight tests make this identical ConfirmationPopup call: this one through
            // TestUnderMaintenancePopup, counting only those with bodies. The empty tests between
            // them finish at once, so the run shows eight ConfirmationPopups back to back, each
            // after the previous one closes.
            ConfirmationPopup popup = _uiFactory.ShowSMPopup<ConfirmationPopup>("ConfirmationPopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestGenericInfoPopup()
        {
            // This is the second of the eight identical ConfirmationPopup showings. Its behaviour
            // matches TestGenericErrorPopup.
            ConfirmationPopup popup = _uiFactory.ShowSMPopup<ConfirmationPopup>("ConfirmationPopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestGenericPopup()
        {
            // This is the third identical ConfirmationPopup showing. It runs right after
            // TestGenericInfoPopup's popup closes.
            ConfirmationPopup popup = _uiFactory.ShowSMPopup<ConfirmationPopup>("ConfirmationPopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestMaintenanceWithTitlePopup()
        {
        }

        private async System.Threading.Tasks.Task TestMandatoryDownloadRequiredPopup()
        {
            // This is the fourth ConfirmationPopup showing. TestMaintenanceWithTitlePopup runs
            // before it with an empty body, so no other popup appears in between.
            ConfirmationPopup popup = _uiFactory.ShowSMPopup<ConfirmationPopup>("ConfirmationPopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestNotificationsConfirmationPopup()
        {
        }

        private async System.Threading.Tasks.Task TestServerUnderMaintenancePopup()
        {
            // This is the fifth ConfirmationPopup showing. It follows
            // TestNotificationsConfirmationPopup, whose empty body shows nothing.
            ConfirmationPopup popup = _uiFactory.ShowSMPopup<ConfirmationPopup>("ConfirmationPopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestRenvatraUpdateAvailablePopup()
        {
            // This is the sixth identical ConfirmationPopup call, made with the same type and name
            // string as the others.
            ConfirmationPopup popup = _uiFactory.ShowSMPopup<ConfirmationPopup>("ConfirmationPopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestSmallGenericPopup()
        {
            // This is the seventh identical ConfirmationPopup call. Like the others, it sets
            // nothing on the popup before awaiting its close.
            ConfirmationPopup popup = _uiFactory.ShowSMPopup<ConfirmationPopup>("ConfirmationPopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestUnderMaintenancePopup()
        {
            // This is the last of the eight ConfirmationPopup showings. The email reminder and the
            // next two tests after it have empty bodies, so InviteYourFriendsPopup is the next
            // popup shown.
            ConfirmationPopup popup = _uiFactory.ShowSMPopup<ConfirmationPopup>("ConfirmationPopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestEmailReminderPopup()
        {
        }

        private async System.Threading.Tasks.Task TestBragToFriendsPopup()
        {
        }

        private async System.Threading.Tasks.Task TestFriendsLeadersPopup()
        {
        }

        private async System.Threading.Tasks.Task TestInviteYourFriendsPopup()
        {
            // This is the final popup shown in the run. The seven tests after it in TestAllPopups
            // have empty bodies, so TestAllPopups completes once this popup closes.
            InviteYourFriendsPopup popup = _uiFactory.ShowSMPopup<InviteYourFriendsPopup>("InviteYourFriendsPopup");
            await popup.WaitForPopestClosed();
        }

        private async System.Threading.Tasks.Task TestAddFriendsPopup()
        {
        }

        private async System.Threading.Tasks.Task TestAlreadySentPopup()
        {
        }

        private async System.Threading.Tasks.Task TestCoinsCollectedPopup()
        {
        }

        private async System.Threading.Tasks.Task TestCollectAllPopup()
        {
        }

        private async System.Threading.Tasks.Task TestCollectInStandaloneModePopup()
        {
        }

        private async System.Threading.Tasks.Task TestCollectLimitPopup()
        {
        }

        private async System.Threading.Tasks.Task TestFriendsPickerPopup()
        {
        }
    }
}
