/*
 * Defines analytics event types that each hand a fixed upper-case event name to EventBase and hold
 * their payload in public string fields. Every object-typed constructor turns each argument into
 * its ToString text and keeps null as null, so callers may pass numbers, enums, bools or strings.
 * Typed overloads preformat values before chaining into those constructors. TimeSpans become total
 * milliseconds, and enums are cast to int so their number is recorded rather than their name.
 * UserMessage, UserOffer and TransactionSourceType are flattened by private mapping helpers or by
 * reading their members.
 */
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Analytics.EventStreaming.Service;
using BRITEVEX.Shared.API.Model.Coupons;
using BRITEVEX.Shared.Broadcasting;
using BRITEVEX.Shared.Broadcasting.Events;
using BRITEVEX.Shared.Mvp.Router.Screens.Windows.NewPopupDialog.Dto;
using SYDENOR.Common;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Shared.Analytics.EventStreaming.Events
{
    /// <summary>
    /// user_action and action_data are derived together from the message's act id. OpenGifts and
    /// InviteFriends share one user_action value and are told apart only by action_data.
    /// </summary>
    public class InAppUserActionEvent : EventBase
    {
        public InAppUserActionEvent(object inAppId, object imageUrl, object userAction, object actionData) : base("IN_APP_USER_ACTION")
        {
            // A null argument stays null rather than becoming an empty string, so an absent value
            // stays distinct from an empty one; every object constructor below follows this same
            // rule.
            in_app_id = inAppId != null ? inAppId.ToString() : null;
            image_url = imageUrl != null ? imageUrl.ToString() : null;
            user_action = userAction != null ? userAction.ToString() : null;
            action_data = actionData != null ? actionData.ToString() : null;
        }

        /// <summary>
        /// Flattens a UserMessage. message_id is cast to int, and the mapped action is cast to int,
        /// so user_action holds the InAppUserAction number rather than its name. message must not
        /// be null, because each argument reads a member of it and would throw
        /// NullReferenceException. isCancelled changes only user_action: action_data is still
        /// chosen from message_act_id, so a cancelled OpenLink message keeps its act_data.
        /// </summary>
        public InAppUserActionEvent(UserMessage message, bool isCancelled = false) : this(
            (int) message.message_id,
            message.message_url,
            (int) ConvertToUserAction(message.message_act_id, isCancelled),
            ConvertToActionData(message))
        {
        }

        public string in_app_id;

        public string image_url;

        /// <summary>
        /// Holds the numeric text of an InAppUserAction when built from a UserMessage, or the
        /// ToString text of whatever was passed to the object constructor.
        /// </summary>
        public string user_action;

        public string action_data;

        private static InAppUserAction ConvertToUserAction(UserMessage.Action action, bool isCancelled)
        {
            // Cancellation takes priority over every action, so a dismissed message reports
            // Cancelled whatever message_act_id holds.
            if (isCancelled)
            {
                return InAppUserAction.Cancelled;
            }

            // OpenGifts and InviteFriends both collapse to OpenInnerTab, and any action without a
            // case here reports Unknown.
            switch (action)
            {
                case UserMessage.Action.OpenBuyCoins:
                    return InAppUserAction.Purchase;
                case UserMessage.Action.OpenGifts:
                    return InAppUserAction.OpenInnerTab;
                case UserMessage.Action.OpenLink:
                    return InAppUserAction.OpenLink;
                case UserMessage.Action.OpenMachine:
                    return InAppUserAction.OpenMachine;
                case UserMessage.Action.InviteFriends:
                    return InAppUserAction.OpenInnerTab;
                case UserMessage.Action.OpenTournaments:
                    return InAppUserAction.OpentournamentArena;
                case UserMessage.Action.CollectCoupon:
                    return InAppUserAction.CouponCollected;
                case UserMessage.Action.Boosters:
                    return InAppUserAction.OpenBoosters;
                default:
                    return InAppUserAction.Unknown;
            }
        }

        /// <summary>
        /// Actions that carry a target (CollectCoupon, OpenLink, OpenMachine) pass act_data through
        /// unchanged; a null act_data stays null in the event. Three actions get fixed labels.
        /// Every other action reports "no action", including OpenTournaments and Boosters, even
        /// though both have their own user_action mapping.
        /// </summary>
        private static string ConvertToActionData(UserMessage message)
        {
            switch (message.message_act_id)
            {
                case UserMessage.Action.CollectCoupon:
                case UserMessage.Action.OpenLink:
                case UserMessage.Action.OpenMachine:
                    return message.act_data;
                case UserMessage.Action.OpenBuyCoins:
                    return "Buy coins";
                case UserMessage.Action.InviteFriends:
                    return "Invite friends";
                case UserMessage.Action.OpenGifts:
                    return "Free gifts";
                default:
                    return "no action";
            }
        }
    }

    /// <summary>
    /// This and the other parameterless events below declare no fields of their own, so instances
    /// differ only by the name string given to EventBase.
    /// </summary>
    public class CollectLottoBonusEvent : EventBase
    {
        public CollectLottoBonusEvent() : base("COLLECT_LOTTO_BONUS")
        {
        }
    }

    public class LottoBonusWelcomeScreenEvent : EventBase
    {
        public LottoBonusWelcomeScreenEvent() : base("LOTTO_BONUS_WELCOME_SCREEN")
        {
        }
    }

    public class LottoBonusCompleteScreenEvent : EventBase
    {
        public LottoBonusCompleteScreenEvent() : base("LOTTO_BONUS_COMPLETE_SCREEN")
        {
        }
    }

    public class LottoBonusToolTipEvent : EventBase
    {
        public LottoBonusToolTipEvent() : base("LOTTO_BONUS_TOOL_TIP")
        {
        }
    }

    public class WelcomePopupEvent : EventBase
    {
        public WelcomePopupEvent() : base("WELCOME_POPUP")
        {
        }
    }

    public class MachineStartLoadEvent : EventBase
    {
        public MachineStartLoadEvent(object machineId) : base("MACHINE_START_LOAD")
        {
            machine_id = machineId != null ? machineId.ToString() : null;
        }

        /// <summary>
        /// Converts the int to text before chaining, so the object constructor stores that string
        /// as is. The result matches passing the boxed int directly.
        /// </summary>
        public MachineStartLoadEvent(int machineId) : this(machineId.ToString())
        {
        }

        public string machine_id;
    }

    public class MachineLoadedEvent : EventBase
    {
        public MachineLoadedEvent(object machineId, object machineLoadTime) : base("MACHINE_LOADED")
        {
            machine_id = machineId != null ? machineId.ToString() : null;
            machine_load_time = machineLoadTime != null ? machineLoadTime.ToString() : null;
        }

        /// <summary>
        /// Records TotalMilliseconds, so a 1.5 second load is stored as "1500". A TimeSpan passed
        /// through the object overload would instead be stored in TimeSpan text form,
        /// "00:00:01.5000000". Fractional milliseconds follow the current culture's decimal
        /// separator.
        /// </summary>
        public MachineLoadedEvent(int machineId, System.TimeSpan machineLoadTime) : this(
            machineId.ToString(), machineLoadTime.TotalMilliseconds.ToString())
        {
        }

        public string machine_id;

        /// <summary>
        /// Holds milliseconds only when set through the typed overload; otherwise it is whatever
        /// the caller's value printed as.
        /// </summary>
        public string machine_load_time;
    }

    public class SpinCountEvent : EventBase
    {
        /// <summary>
        /// Stores each value exactly as its ToString text, so units come from the caller. Only the
        /// typed overload fixes both durations to milliseconds.
        /// </summary>
        public SpinCountEvent(object machineId, object spinDuration, object spinNumber, object timeInMachine,
            object spinsPerMinute) : base("SPIN_COUNT")
        {
            machine_id = machineId != null ? machineId.ToString() : null;
            spin_duration = spinDuration != null ? spinDuration.ToString() : null;
            spin_number = spinNumber != null ? spinNumber.ToString() : null;
            time_in_machine = timeInMachine != null ? timeInMachine.ToString() : null;
            spins_per_minute = spinsPerMinute != null ? spinsPerMinute.ToString() : null;
        }

        /// <summary>
        /// Keeps the object constructor's argument order. Both durations become milliseconds, and
        /// spinsPerMinute uses current-culture formatting, so 12.5 may appear as "12.5" or "12,5".
        /// </summary>
        public SpinCountEvent(int machineId, System.TimeSpan spinDuration, int spinNumber, System.TimeSpan timeInMachine,
            double spinsPerMinute) : this(machineId.ToString(), spinDuration.TotalMilliseconds.ToString(),
            spinNumber.ToString(), timeInMachine.TotalMilliseconds.ToString(), spinsPerMinute.ToString())
        {
        }

        public string machine_id;

        public string spin_duration;

        public string spin_number;

        public string time_in_machine;

        public string spins_per_minute;
    }

    public class MachineClosedEvent : EventBase
    {
        /// <summary>
        /// The argument order here is spin duration, the two spin counts, then time in machine and
        /// rate; the typed overload uses a different order.
        /// </summary>
        public MachineClosedEvent(object machineId, object spinDuration, object totalSpins, object totalAutospins,
            object timeInMachine, object spinsPerMinute) : base("MACHINE_CLOSED")
        {
            machine_id = machineId != null ? machineId.ToString() : null;
            spin_duration = spinDuration != null ? spinDuration.ToString() : null;
            total_spins = totalSpins != null ? totalSpins.ToString() : null;
            total_autospins = totalAutospins != null ? totalAutospins.ToString() : null;
            time_in_machine = timeInMachine != null ? timeInMachine.ToString() : null;
            spins_per_minute = spinsPerMinute != null ? spinsPerMinute.ToString() : null;
        }

        /// <summary>
        /// Takes durations and rate before the two counts, and the chain reorders them into place.
        /// Because every object parameter accepts any value, a positional call must match the
        /// overload actually chosen. Example: timeInMachine of two minutes with totalSpins 40 gives
        /// time_in_machine "120000" and total_spins "40".
        /// </summary>
        public MachineClosedEvent(int machineId, System.TimeSpan spinDuration, System.TimeSpan timeInMachine,
            double spinsPerMinute, int totalSpins, int totalAutospins) : this(machineId.ToString(),
            spinDuration.TotalMilliseconds.ToString(), totalSpins.ToString(), totalAutospins.ToString(),
            timeInMachine.TotalMilliseconds.ToString(), spinsPerMinute.ToString())
        {
        }

        public string machine_id;

        public string spin_duration;

        public string total_spins;

        public string total_autospins;

        public string time_in_machine;

        public string spins_per_minute;
    }

    public class MonetizationDialogImpressionSuccessEvent : EventBase
    {
        public MonetizationDialogImpressionSuccessEvent(object imageUrl, object skuId, object cost, object dialogName)
            : base("MONETIZATION_DIALOG_IMPRESSION_SUCCESS")
        {
            image_url = imageUrl != null ? imageUrl.ToString() : null;
            sku_id = skuId != null ? skuId.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
            dialog_name = dialogName != null ? dialogName.ToString() : null;
        }

        /// <summary>
        /// Chosen for three-argument calls, because the object constructor needs four. An omitted
        /// dialogName defaults to null and stays null. cost is the double's current-culture text.
        /// </summary>
        public MonetizationDialogImpressionSuccessEvent(string imageUrl, string skuId, double cost,
            string dialogName = default(string)) : this(imageUrl, skuId, cost.ToString(), dialogName)
        {
        }

        public string image_url;

        public string sku_id;

        public string cost;

        public string dialog_name;
    }

    public class MonetizationDialogImpressionFailEvent : EventBase
    {
        public MonetizationDialogImpressionFailEvent(object imageUrl, object skuId, object cost, object dialogName)
            : base("MONETIZATION_DIALOG_IMPRESSION_FAIL")
        {
            image_url = imageUrl != null ? imageUrl.ToString() : null;
            sku_id = skuId != null ? skuId.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
            dialog_name = dialogName != null ? dialogName.ToString() : null;
        }

        /// <summary>
        /// Uses the same conversions as the success event. The two payloads share identical fields
        /// and differ only in event name.
        /// </summary>
        public MonetizationDialogImpressionFailEvent(string imageUrl, string skuId, double cost,
            string dialogName = default(string)) : this(imageUrl, skuId, cost.ToString(), dialogName)
        {
        }

        public string image_url;

        public string sku_id;

        public string cost;

        public string dialog_name;
    }

    public class MonetizationDialogUserActionEvent : EventBase
    {
        public MonetizationDialogUserActionEvent(object imageUrl, object skuId, object cost, object dialogName,
            object userAction) : base("MONETIZATION_DIALOG_USER_ACTION")
        {
            image_url = imageUrl != null ? imageUrl.ToString() : null;
            sku_id = skuId != null ? skuId.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
            dialog_name = dialogName != null ? dialogName.ToString() : null;
            user_action = userAction != null ? userAction.ToString() : null;
        }

        /// <summary>
        /// Protected, so only derived classes can call it. It takes the action as an int in first
        /// position, moves it to the last parameter of the object constructor, and stores its
        /// decimal text, so 2 becomes "2".
        /// </summary>
        protected MonetizationDialogUserActionEvent(int userAction, string imageUrl, string skuId, double cost,
            string dialogName = default(string)) : this(imageUrl, skuId, cost.ToString(), dialogName,
            userAction.ToString())
        {
        }

        public string image_url;

        public string sku_id;

        public string cost;

        public string dialog_name;

        public string user_action;
    }

    public class UserBuyActionEvent : EventBase
    {
        public UserBuyActionEvent(object buyActionSource, object paymentMethod, object applicationState) : base(
            "USER_BUY_ACTION")
        {
            buy_action_source = buyActionSource != null ? buyActionSource.ToString() : null;
            payment_method = paymentMethod != null ? paymentMethod.ToString() : null;
            application_state = applicationState != null ? applicationState.ToString() : null;
        }

        /// <summary>
        /// Reads PaymentMethodHolder.PaymentMethod and ApplicationStateHolder.ApplicationState when
        /// the event is created, so the event keeps the values they had at that moment. source goes
        /// through Convert and is cast to int, and the payment method is also cast to int, so both
        /// are stored as numbers. application_state is the ToString text of the stored state.
        /// </summary>
        public UserBuyActionEvent(TransactionSourceType source) : this((int) Convert(source),
            (int) PaymentMethodHolder.PaymentMethod, ApplicationStateHolder.ApplicationState)
        {
        }

        public string buy_action_source;

        public string payment_method;

        public string application_state;

        /// <summary>
        /// Groups transaction sources into reporting buckets. NotEnoughCoinsDialog and
        /// NotEnoughMoneyDialog share OutOfMoney, LobbyBanner and MobileBanner share MobileBanner,
        /// and both MiniGameAfterPurchase sources share MGAP. A source without a case reports
        /// Unknown, so a new TransactionSourceType value needs a case here to be reported
        /// separately.
        /// </summary>
        private static BuyActionSource Convert(TransactionSourceType transactionSourceType)
        {
            switch (transactionSourceType)
            {
                case TransactionSourceType.BuyCoinsButton:
                    return BuyActionSource.Client;
                case TransactionSourceType.NotEnoughCoinsDialog:
                case TransactionSourceType.NotEnoughMoneyDialog:
                    return BuyActionSource.OutOfMoney;
                case TransactionSourceType.ReplayBonusDialog:
                    return BuyActionSource.ReplayBonus;
                case TransactionSourceType.BuyMachineUnlockDialog:
                    return BuyActionSource.UnlockMachine;
                case TransactionSourceType.GoldenSpinMegaBonus:
                    return BuyActionSource.GoldSpin;
                case TransactionSourceType.RespinMegaBonusDialog:
                    return BuyActionSource.ReMegaSpin;
                case TransactionSourceType.PiggyBankDialog:
                    return BuyActionSource.PiggyBank;
                case TransactionSourceType.LobbyBanner:
                    return BuyActionSource.MobileBanner;
                case TransactionSourceType.MiniGameAfterPurchase:
                case TransactionSourceType.MiniGameAfterPurchaseIntro:
                    return BuyActionSource.MGAP;
                case TransactionSourceType.MiniGameAfterPersonalOffer:
                    return BuyActionSource.MGAPO;
                case TransactionSourceType.CollectAll:
                    return BuyActionSource.CollectAll;
                case TransactionSourceType.RenewBooster:
                    return BuyActionSource.TimeIsUp;
                case TransactionSourceType.MobileBanner:
                    return BuyActionSource.MobileBanner;
                case TransactionSourceType.BoostMe:
                    return BuyActionSource.BoostMe;
                case TransactionSourceType.BoostersPurchaseSuccessful:
                    return BuyActionSource.BoostersPurchaseSuccessful;
                case TransactionSourceType.CoinsTab:
                    return BuyActionSource.BuyCoinsPaymentPage;
                case TransactionSourceType.BoostersTab:
                    return BuyActionSource.BuyBoostersPaymentPage;
                case TransactionSourceType.PersonalizedOffer:
                    return BuyActionSource.PoDialog;
                case TransactionSourceType.InApp:
                    return BuyActionSource.InApp;
                default:
                    {
                        return BuyActionSource.Unknown;
                    }
            }
        }
    }

    /// <summary>
    /// Stores a single user action as text; an enum passed here is stored by name, since no int
    /// cast is applied.
    /// </summary>
    public class ProviderBuyDialogUserActionEvent : EventBase
    {
        public ProviderBuyDialogUserActionEvent(object userAction) : base("PROVIDER_BUY_DIALOG_USER_ACTION")
        {
            user_action = userAction != null ? userAction.ToString() : null;
        }

        public string user_action;
    }

    public class TransactionCreatedEvent : EventBase
    {
        /// <summary>
        /// The ticket is stored as its ToString text, so a non-string ticket object yields whatever
        /// its ToString returns.
        /// </summary>
        public TransactionCreatedEvent(object transactionTicket) : base("TRANSACTION_CREATED")
        {
            transaction_ticket = transactionTicket != null ? transactionTicket.ToString() : null;
        }

        public string transaction_ticket;
    }

    public class PaymentPageImpressionSuccessEvent : EventBase
    {
        /// <summary>
        /// The success and fail payment page events below share the same three fields and
        /// conversion rules, differing only in event name.
        /// </summary>
        public PaymentPageImpressionSuccessEvent(object imageUrl, object buyButtonUrl, object pageId) : base(
            "PAYMENT_PAGE_IMPRESSION_SUCCESS")
        {
            image_url = imageUrl != null ? imageUrl.ToString() : null;
            buy_button_url = buyButtonUrl != null ? buyButtonUrl.ToString() : null;
            page_id = pageId != null ? pageId.ToString() : null;
        }

        public string image_url;

        public string buy_button_url;

        public string page_id;
    }

    public class PaymentPageImpressionFailEvent : EventBase
    {
        public PaymentPageImpressionFailEvent(object imageUrl, object buyButtonUrl, object pageId) : base(
            "PAYMENT_PAGE_IMPRESSION_FAIL")
        {
            image_url = imageUrl != null ? imageUrl.ToString() : null;
            buy_button_url = buyButtonUrl != null ? buyButtonUrl.ToString() : null;
            page_id = pageId != null ? pageId.ToString() : null;
        }

        public string image_url;

        public string buy_button_url;

        public string page_id;
    }

    public class PaymentPageUserActionEvent : EventBase
    {
        /// <summary>
        /// Stores all nine values as ToString text. A bool isQuickBuyPayment becomes "True" or
        /// "False", and numeric cost or quantity follow current-culture formatting.
        /// </summary>
        public PaymentPageUserActionEvent(object imageUrl, object buyButtonUrl, object userAction, object optionCost,
            object optionSkuId, object chosenOptionNumber, object optionQuantity, object isQuickBuyPayment,
            object skuAdditionalData) : base("PAYMENT_PAGE_USER_ACTION")
        {
            image_url = imageUrl != null ? imageUrl.ToString() : null;
            buy_button_url = buyButtonUrl != null ? buyButtonUrl.ToString() : null;
            user_action = userAction != null ? userAction.ToString() : null;
            option_cost = optionCost != null ? optionCost.ToString() : null;
            option_sku_id = optionSkuId != null ? optionSkuId.ToString() : null;
            chosen_option_number = chosenOptionNumber != null ? chosenOptionNumber.ToString() : null;
            option_quantity = optionQuantity != null ? optionQuantity.ToString() : null;
            is_quick_buy_payment = isQuickBuyPayment != null ? isQuickBuyPayment.ToString() : null;
            sku_additional_data = skuAdditionalData != null ? skuAdditionalData.ToString() : null;
        }

        public string image_url;

        public string buy_button_url;

        public string user_action;

        public string option_cost;

        public string option_sku_id;

        public string chosen_option_number;

        public string option_quantity;

        public string is_quick_buy_payment;

        public string sku_additional_data;
    }

    public class PoImpressionSuccessEvent : EventBase
    {
        public PoImpressionSuccessEvent(object poId, object imageUrl, object cost, object skuId, object quantity,
            object isEnableCrossOut) : base("PO_IMPRESSION_SUCCESS")
        {
            po_id = poId != null ? poId.ToString() : null;
            image_url = imageUrl != null ? imageUrl.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
            sku_id = skuId != null ? skuId.ToString() : null;
            this.quantity = quantity != null ? quantity.ToString() : null;
            is_enable_cross_out = isEnableCrossOut != null ? isEnableCrossOut.ToString() : null;
        }

        /// <summary>
        /// offer must not be null, because every argument reads a member of it. offerCoinsAmount is
        /// cast to long before formatting, which drops any fraction toward zero: 2500.9 would
        /// become "2500". isEnableCrossOut is stored as "True" or "False".
        /// </summary>
        public PoImpressionSuccessEvent(BRITEVEX.Shared.API.Model.PersonalOffers.UserOffer offer, bool isEnableCrossOut)
            : this(offer.offerId.ToString(),
                offer.imageUrl,
                offer.offerCoinsCost.ToString(),
                offer.mobileProductID,
                ((long) offer.offerCoinsAmount).ToString(),
                isEnableCrossOut.ToString())
        {
        }

        public string po_id;

        public string image_url;

        public string cost;

        public string sku_id;

        public string quantity;

        public string is_enable_cross_out;
    }

    public class PoImpressionUserActionEvent : EventBase
    {
        public PoImpressionUserActionEvent(object poId, object imageUrl, object userAction, object optionSkuId,
            object optionQuantity, object enableCrossOut) : base("PO_IMPRESSION_USER_ACTION")
        {
            po_id = poId != null ? poId.ToString() : null;
            image_url = imageUrl != null ? imageUrl.ToString() : null;
            user_action = userAction != null ? userAction.ToString() : null;
            option_sku_id = optionSkuId != null ? optionSkuId.ToString() : null;
            option_quantity = optionQuantity != null ? optionQuantity.ToString() : null;
            enable_cross_out = enableCrossOut != null ? enableCrossOut.ToString() : null;
        }

        /// <summary>
        /// Unlike the impression event, the cross-out value arrives as CrossoutPo and is cast to
        /// int. enable_cross_out therefore holds the enum's number rather than "True"/"False", and
        /// the field name lacks the is_ prefix. userAction is taken as a ready string, and offer
        /// must not be null.
        /// </summary>
        public PoImpressionUserActionEvent(string userAction, BRITEVEX.Shared.API.Model.PersonalOffers.UserOffer offer,
            CrossoutPo crossOut)
            : this(offer.offerId.ToString(),
                offer.imageUrl,
                userAction,
                offer.mobileProductID,
                ((long) offer.offerCoinsAmount).ToString(),
                ((int) crossOut).ToString())
        {
        }

        public string po_id;

        public string image_url;

        public string user_action;

        public string option_sku_id;

        public string option_quantity;

        public string enable_cross_out;
    }

    /// <summary>
    /// The four triggered-popup events share identical fields and conversion, differing only in the
    /// event name passed to EventBase.
    /// </summary>
    public class TriggeredPopupActionCompletedEvent : EventBase
    {
        public TriggeredPopupActionCompletedEvent(object triggeredPopupsTypeId, object triggeredPopupsActionId) : base(
            "TRIGGERED_POPUP_ACTION_COMPLETED")
        {
            triggered_popups_type_id = triggeredPopupsTypeId != null ? triggeredPopupsTypeId.ToString() : null;
            triggered_popups_action_id = triggeredPopupsActionId != null ? triggeredPopupsActionId.ToString() : null;
        }

        public string triggered_popups_type_id;

        public string triggered_popups_action_id;
    }

    public class TriggeredPopupActionCancelEvent : EventBase
    {
        public TriggeredPopupActionCancelEvent(object triggeredPopupsTypeId, object triggeredPopupsActionId) : base(
            "TRIGGERED_POPUP_ACTION_CANCEL")
        {
            triggered_popups_type_id = triggeredPopupsTypeId != null ? triggeredPopupsTypeId.ToString() : null;
            triggered_popups_action_id = triggeredPopupsActionId != null ? triggeredPopupsActionId.ToString() : null;
        }

        public string triggered_popups_type_id;

        public string triggered_popups_action_id;
    }

    public class TriggeredPopupImpressionSuccessEvent : EventBase
    {
        public TriggeredPopupImpressionSuccessEvent(object triggeredPopupsTypeId, object triggeredPopupsActionId) : base
        (
            "TRIGGERED_POPUP_IMPRESSION_SUCCESS")
        {
            triggered_popups_type_id = triggeredPopupsTypeId != null ? triggeredPopupsTypeId.ToString() : null;
            triggered_popups_action_id = triggeredPopupsActionId != null ? triggeredPopupsActionId.ToString() : null;
        }

        public string triggered_popups_type_id;

        public string triggered_popups_action_id;
    }

    public class TriggeredPopupImpressionFailEvent : EventBase
    {
        public TriggeredPopupImpressionFailEvent(object triggeredPopupsTypeId, object triggeredPopupsActionId) : base(
            "TRIGGERED_POPUP_IMPRESSION_FAIL")
        {
            triggered_popups_type_id = triggeredPopupsTypeId != null ? triggeredPopupsTypeId.ToString() : null;
            triggered_popups_action_id = triggeredPopupsActionId != null ? triggeredPopupsActionId.ToString() : null;
        }

        public string triggered_popups_type_id;

        public string triggered_popups_action_id;
    }

    /// <summary>
    /// The TRS widget and status-up events carry no payload; only the name string separates them.
    /// </summary>
    public class TrsWidgetLoadEvent : EventBase
    {
        public TrsWidgetLoadEvent() : base("TRS_WIDGET_LOAD")
        {
        }
    }

    public class TrsWidgetLoadSuccessEvent : EventBase
    {
        public TrsWidgetLoadSuccessEvent() : base("TRS_WIDGET_LOAD_SUCCESS")
        {
        }
    }

    public class TrsWidgetLoadFailEvent : EventBase
    {
        public TrsWidgetLoadFailEvent() : base("TRS_WIDGET_LOAD_FAIL")
        {
        }
    }

    public class TrsStatusUpRequiredEvent : EventBase
    {
        public TrsStatusUpRequiredEvent() : base("TRS_STATUS_UP_REQUIRED")
        {
        }
    }

    public class TrsStatusUpShowingEvent : EventBase
    {
        public TrsStatusUpShowingEvent() : base("TRS_STATUS_UP_SHOWING")
        {
        }
    }

    public class TrsStatusUpClosedEvent : EventBase
    {
        public TrsStatusUpClosedEvent() : base("TRS_STATUS_UP_CLOSED")
        {
        }
    }

    public class EsSendErrorEvent : EventBase
    {
        /// <summary>
        /// When given an Exception, ToString includes its type, message and stack trace, plus any
        /// inner exceptions, so this text can be long.
        /// </summary>
        public EsSendErrorEvent(object exception) : base("ES_SEND_ERROR")
        {
            this.exception = exception != null ? exception.ToString() : null;
        }

        public string exception;
    }

    public class ApiServerErrorsEvent : EventBase
    {
        /// <summary>
        /// Both response_code and server_code are kept as separate text values, so a numeric code
        /// of 500 is stored as "500". requestPost and response are stored in full as given.
        /// </summary>
        public ApiServerErrorsEvent(object requestUrl, object requestPost, object response, object responseCode,
            object apiErrorReason, object host, object serverCode) : base("API_SERVER_ERRORS")
        {
            request_url = requestUrl != null ? requestUrl.ToString() : null;
            request_post = requestPost != null ? requestPost.ToString() : null;
            this.response = response != null ? response.ToString() : null;
            response_code = responseCode != null ? responseCode.ToString() : null;
            api_error_reason = apiErrorReason != null ? apiErrorReason.ToString() : null;
            this.host = host != null ? host.ToString() : null;
            server_code = serverCode != null ? serverCode.ToString() : null;
        }

        public string request_url;

        public string request_post;

        public string response;

        public string response_code;

        public string api_error_reason;

        public string host;

        public string server_code;
    }

    public class LoadingEvent : EventBase
    {
        /// <summary>
        /// An enum action is stored by name, since no int cast is applied before ToString.
        /// </summary>
        public LoadingEvent(object action) : base("LOADING")
        {
            this.action = action != null ? action.ToString() : null;
        }

        public string action;
    }

    /// <summary>
    /// The lobby and gifts click events carry no fields of their own; the name strings must stay
    /// exactly as written to keep matching earlier records.
    /// </summary>
    public class LobbyBuyCoinsClickEvent : EventBase
    {
        public LobbyBuyCoinsClickEvent() : base("LOBBY_BUY_COINS_CLICK")
        {
        }
    }

    public class LobbyGiftsButtonClickEvent : EventBase
    {
        public LobbyGiftsButtonClickEvent() : base("LOBBY_GIFTS_BUTTON_CLICK")
        {
        }
    }

    public class LobbyExperinceLevelClickEvent : EventBase
    {
        public LobbyExperinceLevelClickEvent() : base("LOBBY_EXPERINCE_LEVEL_CLICK")
        {
        }
    }

    public class GiftsCollectTabClickEvent : EventBase
    {
        public GiftsCollectTabClickEvent() : base("GIFTS_COLLECT_TAB_CLICK")
        {
        }
    }

    public class GiftsSendTabClickEvent : EventBase
    {
        public GiftsSendTabClickEvent() : base("GIFTS_SEND_TAB_CLICK")
        {
        }
    }

    /// <summary>
    /// The classic room events up to the machine-play event are parameterless and differ only by
    /// name.
    /// </summary>
    public class SlotoClassicRoomClickedEvent : EventBase
    {
        public SlotoClassicRoomClickedEvent() : base("SLOTO_CLASSIC_ROOM_CLICKED")
        {
        }
    }

    public class SlotoClassicRoomWelcomeEvent : EventBase
    {
        public SlotoClassicRoomWelcomeEvent() : base("SLOTO_CLASSIC_ROOM_WELCOME")
        {
        }
    }

    public class SlotoClassicRoomStartEvent : EventBase
    {
        public SlotoClassicRoomStartEvent() : base("SLOTO_CLASSIC_ROOM_START")
        {
        }
    }

    public class SlotoClassicRoomDidntUnlockEvent : EventBase
    {
        public SlotoClassicRoomDidntUnlockEvent() : base("SLOTO_CLASSIC_ROOM_DIDNT_UNLOCK")
        {
        }
    }

    public class SlotoClassicRoom3UnlockMsgEvent : EventBase
    {
        public SlotoClassicRoom3UnlockMsgEvent() : base("SLOTO_CLASSIC_ROOM_3_UNLOCK_MSG")
        {
        }
    }

    public class SlotoClassicRoomUnlockingMsgEvent : EventBase
    {
        public SlotoClassicRoomUnlockingMsgEvent() : base("SLOTO_CLASSIC_ROOM_UNLOCKING_MSG")
        {
        }
    }

    public class SlotoClassicRoomSharedEvent : EventBase
    {
        public SlotoClassicRoomSharedEvent() : base("SLOTO_CLASSIC_ROOM_SHARED")
        {
        }
    }

    public class SlotoClassicRoomMachinePlayEvent : EventBase
    {
        /// <summary>
        /// machineId and machineName are stored separately, so either may be null while the other
        /// is set.
        /// </summary>
        public SlotoClassicRoomMachinePlayEvent(object machineId, object machineName) : base(
            "SLOTO_CLASSIC_ROOM_MACHINE_PLAY")
        {
            machine_id = machineId != null ? machineId.ToString() : null;
            machine_name = machineName != null ? machineName.ToString() : null;
        }

        public string machine_id;

        public string machine_name;
    }

    public class PreloginFbDialogEvent : EventBase
    {
        /// <summary>
        /// Stores typeId and action as ToString text, so an enum is stored by name and an int as
        /// its decimal text.
        /// </summary>
        public PreloginFbDialogEvent(object typeId, object action) : base("PRELOGIN_FB_DIALOG")
        {
            type_id = typeId != null ? typeId.ToString() : null;
            this.action = action != null ? action.ToString() : null;
        }

        public string type_id;

        public string action;
    }

    public class SmLimitAdTrackingEvent : EventBase
    {
        /// <summary>
        /// A bool limitAdTracking is stored as "True" or "False".
        /// </summary>
        public SmLimitAdTrackingEvent(object limitAdTracking, object installationGuid) : base("SM_LIMIT_AD_TRACKING")
        {
            limit_ad_tracking = limitAdTracking != null ? limitAdTracking.ToString() : null;
            installation_guid = installationGuid != null ? installationGuid.ToString() : null;
        }

        public string limit_ad_tracking;

        public string installation_guid;
    }

    public class SmAndroidGclidEvent : EventBase
    {
        /// <summary>
        /// Stores eight values as text; bool flags become "True" or "False", and null entries stay
        /// null, so a missing referrer remains distinguishable from an empty one.
        /// </summary>
        public SmAndroidGclidEvent(object gclid, object referrer, object product, object installationGuid,
            object didLaunchDeepLink, object limitAdTracking, object sdkVersion, object bundleId) : base(
            "SM_ANDROID_GCLID")
        {
            this.gclid = gclid != null ? gclid.ToString() : null;
            this.referrer = referrer != null ? referrer.ToString() : null;
            this.product = product != null ? product.ToString() : null;
            installation_guid = installationGuid != null ? installationGuid.ToString() : null;
            did_launch_deep_link = didLaunchDeepLink != null ? didLaunchDeepLink.ToString() : null;
            limit_ad_tracking = limitAdTracking != null ? limitAdTracking.ToString() : null;
            sdk_version = sdkVersion != null ? sdkVersion.ToString() : null;
            bundle_id = bundleId != null ? bundleId.ToString() : null;
        }

        public string gclid;

        public string referrer;

        public string product;

        public string installation_guid;

        public string did_launch_deep_link;

        public string limit_ad_tracking;

        public string sdk_version;

        public string bundle_id;
    }

    public class GetPaymentPageFailedEvent : EventBase
    {
        /// <summary>
        /// Records which payment page type could not be fetched together with the reason's ToString
        /// text.
        /// </summary>
        public GetPaymentPageFailedEvent(object paymentPageType, object reason) : base("GET_PAYMENT_PAGE_FAILED")
        {
            payment_page_type = paymentPageType != null ? paymentPageType.ToString() : null;
            this.reason = reason != null ? reason.ToString() : null;
        }

        public string payment_page_type;

        public string reason;
    }

    public class CreateTransactionResponseEvent : EventBase
    {
        /// <summary>
        /// Records the created transaction's identity and cost; a numeric cost follows
        /// current-culture formatting.
        /// </summary>
        public CreateTransactionResponseEvent(object paymentType, object mobileProductName, object cost,
            object transactionId) : base("CREATE_TRANSACTION_RESPONSE")
        {
            payment_type = paymentType != null ? paymentType.ToString() : null;
            mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
            transaction_id = transactionId != null ? transactionId.ToString() : null;
        }

        public string payment_type;

        public string mobile_product_name;

        public string cost;

        public string transaction_id;
    }

    public class CreateTransactionFailedEvent : EventBase
    {
        /// <summary>
        /// Uses the same fields as the response event, with reason in place of transaction_id,
        /// because a failed creation has no id to report.
        /// </summary>
        public CreateTransactionFailedEvent(object paymentType, object mobileProductName, object cost, object reason)
            : base("CREATE_TRANSACTION_FAILED")
        {
            payment_type = paymentType != null ? paymentType.ToString() : null;
            mobile_product_name = mobileProductName != null ? mobileProductName.ToString() : null;
            this.cost = cost != null ? cost.ToString() : null;
            this.reason = reason != null ? reason.ToString() : null;
        }

        public string payment_type;

        public string mobile_product_name;

        public string cost;

        public string reason;
    }

    public class VerifyTransactionResponseEvent : EventBase
    {
        /// <summary>
        /// Stores thirteen values as ToString text. request_params, response, receipt and signature
        /// are kept in full, so their size depends entirely on what the caller passes.
        /// </summary>
        public VerifyTransactionResponseEvent(object productType, object productName, object transactionId,
            object requestUrl, object requestParams, object response, object serverStatusCode, object message,
            object responseStatus, object flow, object receipt, object signature, object orderId) : base(
            "VERIFY_TRANSACTION_RESPONSE")
        {
            product_type = productType != null ? productType.ToString() : null;
            product_name = productName != null ? productName.ToString() : null;
            transaction_id = transactionId != null ? transactionId.ToString() : null;
            request_url = requestUrl != null ? requestUrl.ToString() : null;
            request_params = requestParams != null ? requestParams.ToString() : null;
            this.response = response != null ? response.ToString() : null;
            server_status_code = serverStatusCode != null ? serverStatusCode.ToString() : null;
            this.message = message != null ? message.ToString() : null;
            response_status = responseStatus != null ? responseStatus.ToString() : null;
            this.flow = flow != null ? flow.ToString() : null;
            this.receipt = receipt != null ? receipt.ToString() : null;
            this.signature = signature != null ? signature.ToString() : null;
            order_id = orderId != null ? orderId.ToString() : null;
        }

        public string product_type;

        public string product_name;

        public string transaction_id;

        public string request_url;

        public string request_params;

        public string response;

        public string server_status_code;

        public string message;

        public string response_status;

        public string flow;

        public string receipt;

        public string signature;

        public string order_id;
    }
}
