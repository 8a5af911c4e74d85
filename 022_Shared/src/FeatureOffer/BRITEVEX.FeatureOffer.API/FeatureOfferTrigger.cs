namespace BRITEVEX.FeatureOffer.API {
    public enum FeatureOfferTrigger {
        Unknown = -1,
        UserClosePaymentPage = 1,
        RunOutOfMoney = 2,
        UserLogin = 3,
        SecondCurrencyBalanceClick = 4,
        RunOutOfSecondCurrency = 5,
        SecondCurrencyInappClick = 6,
        InappMessageCta = 7,
        FeatureFlow = 8,
        HiddenObjectAutoPo = 9,
        HiddenObjectBulbIndicator = 10,
        // OpenPaymentPageCommandBase: the store was left without a purchase (what the player lacks stays missing).
        // value chosen: no file of the sources gives it
        MissingPrerequisite = 12,
        // PersonalOfferButtonController: the decoy offer shown by itself in place of a personal offer the user did not buy.
        // value chosen: no file of the sources gives it
        AutoTriggerByIgnoreBuy = 11,
        // the names the in-app message's offer actions give their trigger: the message's call to action
        MessageCenter = InappMessageCta,
        InApp = InappMessageCta
    }
}
