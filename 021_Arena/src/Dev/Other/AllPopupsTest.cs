/*
 * Produces ready-to-show sample popups, one private method per variant, grouped into regions by
 * feature. Each method asks the shared _uiFactory to create and initialize one popup type. Most
 * then chain one configuration call, fed with fixed sample values or with localized strings from
 * AppResources (aliased J). The popup is returned typed by that popup's result type. The methods
 * never call one another and share no state besides the factory field, so they can run in any
 * order, but only once _uiFactory holds a factory.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.LuckySpin.View;
using BRITEVEX.Shared.Machines.Views;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Arena.Dev {
    using J = BRITEVEX.Shared.Resources.AppResources;
    partial class AllPopupsTest {
        /// <summary>
        /// Every builder below reads this field and none assigns it, so it must be set before the
        /// first builder runs; if it is null, that first call throws NullReferenceException. Each
        /// builder makes its own CreateAndInitialize call, so calling the same builder twice makes
        /// two factory calls.
        /// </summary>
        private UIFactory _uiFactory;

        #region Common

        /// <summary>
        /// The generic argument of each return type follows the popup built. This builder and most
        /// others use Evtero.Unit, while a few below carry GenericPopupResult, bool or a
        /// feature-specific result type.
        /// </summary>
        private Popup<Evtero.Unit> CreateNewsletterPopup() => _uiFactory.CreateAndInitialize<NotificationsConfirmationPopup>();
        /// <summary>
        /// This builder and the next create the same popup type and differ only in the chained
        /// call: AsMandatory here, AsOptional in the next.
        /// </summary>
        private Popup<Evtero.Unit> CreateRenvatraUpdateAvailableMandatoryPopup() => _uiFactory.CreateAndInitialize<RenvatraUpdateAvailablePopup>().AsMandatory();
        private Popup<Evtero.Unit> CreateRenvatraUpdateAvailableOptionalPopup() => _uiFactory.CreateAndInitialize<RenvatraUpdateAvailablePopup>().AsOptional();
        /// <summary>
        /// Built in two steps: the one-button setup passes string.Empty as its third argument, then
        /// WithText supplies the body.
        /// </summary>
        private Popup<GenericPopupResult> CreateGenericPopup() {
            var popup = _uiFactory.CreateAndInitialize<SmallGenericPopup>().WithOneButton(J.Popups_btnName_Ok, J.Popups_title_GreatEMark, string.Empty);
            // string.Format puts 15 into the {0} placeholder of the resource text, so a text such
            // as "Got {0}" becomes "Got 15"; a placeholder index above 0 in that resource would
            // make Format throw FormatException.
            return popup.WithText(string.Format(J.Popups_line_FreeSpinsReceived, 15));
        }
        /// <summary>
        /// Same popup type as CreateGenericPopup, but WithOneButton gets only two arguments here
        /// and the body resource is passed without string.Format.
        /// </summary>
        private Popup<GenericPopupResult> CreateErrorPopup() => _uiFactory.CreateAndInitialize<SmallGenericPopup>().WithOneButton(J.Popups_btnName_Ok, J.Popups_title_OopsEMark_upper).WithText(J.Popups_message_ItIsAppearsYouAreLoggedOut);
        /// <summary>
        /// WithText receives two separate resource strings rather than one joined string.
        /// </summary>
        private Popup<Evtero.Unit> CreateUnderMaintenancePopup() => _uiFactory.CreateAndInitialize<UnderMaintenancePopup>().WithText(J.Popups_line_ThereIsNotEnough, J.Popup_line_MakeSomeSpace);

        #endregion Common

        #region EmailReminder

        private Popup<Evtero.Unit> CreateEmailReminderPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.EmailReminder.EmailReminderPopup>();

        #endregion EmailReminder

        #region Friends

        private Popup<Evtero.Unit> BragToFriendsPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Friends.UI.BragToFriendsPopup>();
        private Popup<Evtero.Unit> CreateFriendsLeadersPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Arena.Arena.FriendsAndGifts.Friends.FriendsLeadersPopup>();
        private Popup<Evtero.Unit> CreateInviteYourFriendsPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Friends.UI.InviteYourFriendsPopup>();

        #endregion Friends

        #region Gifts

        private Popup<Evtero.Unit> CreateAddFriendsPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.AddFriendsPopup>();
        private Popup<Evtero.Unit> CreateAlreadySentPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.AlreadySentPopup>();
        /// <summary>
        /// CoinsCollectedPopup is built in two modes: AsAreWaitingForYou here, and
        /// WithAmountAndStatusMultiplier with the arguments 10, "status" and 10 in the next
        /// builder.
        /// </summary>
        private Popup<Evtero.Unit> CreateCoinsCollectedAreWaitingPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.CoinsCollectedPopup>().AsAreWaitingForYou();
        /// <summary>
        /// The middle argument here is a plain string, whereas the TotalRewardsSocial builders pass
        /// LoyaltyStatus values to a method of the same name on another popup type.
        /// </summary>
        private Popup<Evtero.Unit> CreateCoinsCollectedStatusPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.CoinsCollectedPopup>().WithAmountAndStatusMultiplier(10, "status", 10);
        private Popup<Evtero.Unit> CreateCollectAllPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.CollectAllPopup>().With(3, 3);
        /// <summary>
        /// Unlike the other gift popups, this one is typed with RegistrationInfoPopupResult, the
        /// same result type as the standalone registration builders further down.
        /// </summary>
        private Popup<BRITEVEX.Shared.RegistrationReminders.RegistrationInfoPopupResult> CreateCollectInStandaloneModePopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.CollectInStandaloneModePopup>();
        /// <summary>
        /// CollectLimitPopup appears four times. This builder returns it from the factory with no
        /// mode call, and the next three apply CollectLimit, SendLimit and CollectAllLimit(12).
        /// </summary>
        private Popup<Evtero.Unit> CreateCannotCollectLimitPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.CollectLimitPopup>();
        private Popup<Evtero.Unit> CreateCollectLimitPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.CollectLimitPopup>().CollectLimit();
        private Popup<Evtero.Unit> CreateSendLimitPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.CollectLimitPopup>().SendLimit();
        private Popup<Evtero.Unit> CreateCollectAllLimitPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.CollectLimitPopup>().CollectAllLimit(12);
        /// <summary>
        /// FriendsPickerPopup likewise comes once without configuration, then once each with
        /// ForInvliteFriendsTrigger, ForSendGiftsBackTrigger and ForSendGiftsTrigger.
        /// </summary>
        private Popup<Evtero.Unit> CreateFriendsPickerPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.FriendsPicker.FriendsPickerPopup>();
        private Popup<Evtero.Unit> CreateFriendsPickerInviteFriendsPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.FriendsPicker.FriendsPickerPopup>().ForInvliteFriendsTrigger();
        private Popup<Evtero.Unit> CreateFriendsPickerSendGiftsBackPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.FriendsPicker.FriendsPickerPopup>().ForSendGiftsBackTrigger();
        private Popup<Evtero.Unit> CreateFriendsPickerSendGiftsPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.FriendsPicker.FriendsPickerPopup>().ForSendGiftsTrigger();
        /// <summary>
        /// WithName gets the fixed sample text "NameM", and the result type is
        /// LucyGiftIntroPopupResult rather than Evtero.Unit.
        /// </summary>
        private Popup<BRITEVEX.Shared.Gifts.View.LucyGiftIntroPopupResult> CreateLucyGiftIntroPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Gifts.View.LucyGiftIntroPopup>().WithName("NameM");

        #endregion Gifts

        #region LuckySpin
        private Popup<Evtero.Unit> CreateBuyLuckySpinPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.LuckySpin.View.BuyLuckySpinPopup>();
        #endregion

        #region Machine

        /// <summary>
        /// The machine builders all use "NameSlot" as the sample game name.
        /// </summary>
        private Popup<Evtero.Unit> CreateCannotRemoveGamePopup() => _uiFactory.CreateAndInitialize<CannotRemoveGamePopup>().WithGame("NameSlot");
        /// <summary>
        /// ItsOnTheWayPopup is produced in four modes. Only AsItsOnTheWay and
        /// AsDownloadRequiredOn3G also take a number, 50 and 1005.
        /// </summary>
        private Popup<Evtero.Unit> CreateItsOnTheWayPopup() => _uiFactory.CreateAndInitialize<ItsOnTheWayPopup>().AsItsOnTheWay("NameSlot", 50);
        private Popup<Evtero.Unit> CreateItsOnTheWayDownloadRequiredPopup() => _uiFactory.CreateAndInitialize<ItsOnTheWayPopup>().AsDownloadRequired("NameSlot");
        private Popup<Evtero.Unit> CreateItsOnTheWayDownloadRequiredOn3GPopup() => _uiFactory.CreateAndInitialize<ItsOnTheWayPopup>().AsDownloadRequiredOn3G("NameSlot", 1005);
        private Popup<Evtero.Unit> CreateItsOnTheWayUpdateAvailablePopup() => _uiFactory.CreateAndInitialize<ItsOnTheWayPopup>().AsUpdateAvailable("NameSlot");
        private Popup<Evtero.Unit> CreateRemoveGameInfoPopup() => _uiFactory.CreateAndInitialize<RemoveGameInfoPopup>();
        /// <summary>
        /// The only builder typed Popup&lt;bool&gt;. WithGame is called as in
        /// CreateCannotRemoveGamePopup, but on RemoveGamePopup.
        /// </summary>
        private Popup<bool> CreateRemoveGamePopup() => _uiFactory.CreateAndInitialize<RemoveGamePopup>().WithGame("NameSlot");

        #endregion Machine

        #region Payments

        /// <summary>
        /// With receives the two fixed numbers 144444 and 19000.
        /// </summary>
        private Popup<Evtero.Unit> CreateConfirmPaymentPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.AreYouSurePopup>().With(144444, 19000);
        /// <summary>
        /// BuyReplayBonusPopup is returned without configuration here. The five following builders
        /// each apply exactly one setting, so each setting can be seen in isolation:
        /// UseSecondChanceQuestion(true), UseSecondChanceQuestion(false), WithCoins(123),
        /// WithCost(133) and WithFormula("!formula!").
        /// </summary>
        private Popup<BRITEVEX.Shared.Payments.View.ReplayBonusPopupResult> CreateReplayBonusPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.BuyReplayBonusPopup>();
        private Popup<BRITEVEX.Shared.Payments.View.ReplayBonusPopupResult> CreateReplayBonusPopupWith2Chance() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.BuyReplayBonusPopup>().UseSecondChanceQuestion(true);
        private Popup<BRITEVEX.Shared.Payments.View.ReplayBonusPopupResult> CreateReplayBonusPopupWithoutQuestion() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.BuyReplayBonusPopup>().UseSecondChanceQuestion(false);
        private Popup<BRITEVEX.Shared.Payments.View.ReplayBonusPopupResult> CreateReplayBonusPopupWithCoins() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.BuyReplayBonusPopup>().WithCoins(123);
        private Popup<BRITEVEX.Shared.Payments.View.ReplayBonusPopupResult> CreateReplayBonusPopupWithCost() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.BuyReplayBonusPopup>().WithCost(133);
        private Popup<BRITEVEX.Shared.Payments.View.ReplayBonusPopupResult> CreateReplayBonusPopupWithFormula() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.BuyReplayBonusPopup>().WithFormula("!formula!");
        /// <summary>
        /// Every PaymentResultPopup builder calls AsSuccess with a title, a message, a button label
        /// and CloseModes.DoNotNeedToShowGPACase, varying only the message and the button. Message
        /// lines are joined with "\r\n", the CR LF pair, so each resource starts on its own line.
        /// </summary>
        private Popup<Evtero.Unit> CreatePaymentResultPopupAsSuccessBuyGoldenSpin() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.PaymentResultPopup>().AsSuccess(
            J.Popups_title_SuccessEMark,
            J.Popups_line_YouPurchaseIsConfirmed + "\r\n" + J.Popups_line_ClickToPlayGoldenSpin,
            J.Popups_btnName_SpinNow,
            BRITEVEX.Shared.Payments.View.CloseModes.DoNotNeedToShowGPACase);

        private Popup<Evtero.Unit> CreatePaymentResultPopupAsSuccessBuyMegaBonus() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.PaymentResultPopup>().AsSuccess(
            J.Popups_title_SuccessEMark,
            J.Popups_line_YouPurchaseIsConfirmed + "\r\n" + J.Popups_line_ClickToPlayMegaBonus,
            J.Popups_btnName_SpinNow,
            BRITEVEX.Shared.Payments.View.CloseModes.DoNotNeedToShowGPACase);

        /// <summary>
        /// Concatenation happens before formatting, so string.Format treats the three joined
        /// resources as one format string: 123 fills every {0} and 11 every {1}, wherever they
        /// occur. InvariantCulture keeps the rendering of the numbers independent of the device
        /// culture.
        /// </summary>
        private Popup<Evtero.Unit> CreatePaymentResultPopupAsSuccessCredited() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.PaymentResultPopup>().AsSuccess(
            J.Popups_title_SuccessEMark,
            string.Format(System.Globalization.CultureInfo.InvariantCulture, J.Popups_line_YourPurchaseCostIsConfirmed + "\r\n" + J.Popups_line_YourBalanceCredited + "\r\n" + J.Popups_line_WithCoins, 123, 11),
            J.Popups_btnName_Ok,
            BRITEVEX.Shared.Payments.View.CloseModes.DoNotNeedToShowGPACase);

        private Popup<Evtero.Unit> CreatePaymentResultPopupAsSuccessUnlocked() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.PaymentResultPopup>().AsSuccess(
            J.Popups_title_SuccessEMark,
            string.Format(System.Globalization.CultureInfo.InvariantCulture, J.Popups_line_YourPurchaseCostIsConfirmed + "\r\n" + J.Popups_line_IsNow + "\r\n" + J.Popups_line_Unlocked, 123, 11),
            J.Popups_btnName_Ok,
            BRITEVEX.Shared.Payments.View.CloseModes.DoNotNeedToShowGPACase);

        /// <summary>
        /// Only one argument, 123, is passed, so the three joined resources may use {0} alone; a
        /// {1} anywhere in them would make string.Format throw FormatException.
        /// </summary>
        private Popup<Evtero.Unit> CreatePaymentResultPopupAsSuccess2ndChance() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.PaymentResultPopup>().AsSuccess(
            J.Popups_title_SuccessEMark,
            string.Format(System.Globalization.CultureInfo.InvariantCulture, J.Popups_line_YourPurchaseCostIsConfirmed + "\r\n" + J.Popups_line_ClickStart + "\r\n" + J.Popups_line_2ndChanceBonus, 123),
            J.Popups_btnName_Start,
            BRITEVEX.Shared.Payments.View.CloseModes.DoNotNeedToShowGPACase);

        /// <summary>
        /// 11 is the single format argument for the two joined piggy bank lines, so only {0} may
        /// appear in them.
        /// </summary>
        private Popup<Evtero.Unit> CreatePaymentResultPopupAsSuccessPiggybank() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.PaymentResultPopup>().AsSuccess(
            J.Popups_title_SuccessEMark,
            string.Format(System.Globalization.CultureInfo.InvariantCulture, J.Popups_line_PiggyPurchaseConfirmed + "\r\n" + J.Popups_line_BalanceWasUpdated, 11),
            J.Popups_btnName_Ok,
            BRITEVEX.Shared.Payments.View.CloseModes.DoNotNeedToShowGPACase);

        /// <summary>
        /// This Format call passes no culture, so 123 is rendered with the current culture, unlike
        /// the invariant-culture calls in the builders above.
        /// </summary>
        private Popup<Evtero.Unit> CrearePaymentResultPopupAsSuccessOoops() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Payments.View.PaymentResultPopup>().AsSuccess(
            J.Popups_title_SuccessEMark,
            string.Format(J.Popups_line_YourPurchaseCostIsConfirmed + "\r\n" + J.Popups_line_Enjoy, 123),
            J.Popups_btnName_Ok,
            BRITEVEX.Shared.Payments.View.CloseModes.DoNotNeedToShowGPACase);

        private Popup<Evtero.Unit> CreatePersonalOfferPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.PersonalOffers.View.BuyPersonalOfferPopup>();

        #endregion Payments

        #region PiggyBank

        private Popup<Evtero.Unit> CreateBreakPiggyBankPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.PiggyBank.View.BuyBreakPiggyBankPopup>();
        /// <summary>
        /// WithAmount gets the fixed value 4949944.
        /// </summary>
        private Popup<Evtero.Unit> CreatePiggyBankInfoPopup_NonEmpty() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.PiggyBank.View.PiggyBankInfoPopup>().WithAmount(4949944);

        #endregion PiggyBank

        #region RateUs

        private Popup<Evtero.Unit> CreateRateUsPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.RateUs.RateUsPopup>();

        #endregion RateUs

        #region RegistrationReminders

        private Popup<Evtero.Unit> CreateRegistrationInfoDetailsPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.RegistrationReminders.Views.RegistrationInfoDetailsPopup>();
        /// <summary>
        /// StandalonePopup is built twice, with WithBonus(false) here and WithBonus(true) in the
        /// next builder. Both are typed with RegistrationInfoPopupResult.
        /// </summary>
        private Popup<BRITEVEX.Shared.RegistrationReminders.RegistrationInfoPopupResult> CreateRegistrationInfoPopupStandalone() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.RegistrationReminders.Views.StandalonePopup>().WithBonus(false);
        private Popup<BRITEVEX.Shared.RegistrationReminders.RegistrationInfoPopupResult> CreateRegistrationInfoPopupStandaloneWithBonus() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.RegistrationReminders.Views.StandalonePopup>().WithBonus(true);

        #endregion RegistrationReminders

        #region TotalRewardsSocial

        /// <summary>
        /// The six TRS builders all pass 1223 and 2 and change only the LoyaltyStatus value, so
        /// their popups differ only in the status passed.
        /// </summary>
        private Popup<Evtero.Unit> CreateCoinsCollectedTRSPopupStatusRocket() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.TotalRewardsSocial.UI.CoinsCollectedTRSPopup>().WithAmountAndStatusMultiplier(1223, BRITEVEX.Shared.Loyalty.LoyaltyStatus.Rocket, 2);
        private Popup<Evtero.Unit> CreateCoinsCollectedTRSPopupStatusSpaceCraft() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.TotalRewardsSocial.UI.CoinsCollectedTRSPopup>().WithAmountAndStatusMultiplier(1223, BRITEVEX.Shared.Loyalty.LoyaltyStatus.SpaceCraft, 2);
        private Popup<Evtero.Unit> CreateCoinsCollectedTRSPopupStatusVisitor() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.TotalRewardsSocial.UI.CoinsCollectedTRSPopup>().WithAmountAndStatusMultiplier(1223, BRITEVEX.Shared.Loyalty.LoyaltyStatus.Visitor, 2);
        private Popup<Evtero.Unit> CreateCoinsCollectedTRSPopupStatusFastSpinStarter() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.TotalRewardsSocial.UI.CoinsCollectedTRSPopup>().WithAmountAndStatusMultiplier(1223, BRITEVEX.Shared.Loyalty.LoyaltyStatus.FastSpinStarter, 2);
        private Popup<Evtero.Unit> CreateCoinsCollectedTRSPopupStatusFastSpinSpecialist() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.TotalRewardsSocial.UI.CoinsCollectedTRSPopup>().WithAmountAndStatusMultiplier(1223, BRITEVEX.Shared.Loyalty.LoyaltyStatus.FastSpinSpecialist, 2);
        private Popup<Evtero.Unit> CreateCoinsCollectedTRSPopupStatusFastSpinMaster() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.TotalRewardsSocial.UI.CoinsCollectedTRSPopup>().WithAmountAndStatusMultiplier(1223, BRITEVEX.Shared.Loyalty.LoyaltyStatus.FastSpinMaster, 2);

        #endregion TotalRewardsSocial

        #region Tournamania

        /// <summary>
        /// TournamentWonPopup is returned straight from the factory, typed with SharingPopupResult.
        /// </summary>
        private Popup<BRITEVEX.Shared.Tournamania.Views.SharingPopupResult> CreateTournamentWonPopup() => _uiFactory.CreateAndInitialize<BRITEVEX.Shared.Tournamania.Views.TournamentWonPopup>();

        #endregion Tournamania
    }
}
