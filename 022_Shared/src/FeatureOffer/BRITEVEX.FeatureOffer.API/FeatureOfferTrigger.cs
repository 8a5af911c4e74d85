/*
 * Feature offer triggers with fixed values; Unknown is -1, so the default value 0 matches no
 * member.
 */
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
        // value chosen
        MissingPrerequisite = 12,
        // value chosen
        AutoTriggerByIgnoreBuy = 11,
        /// <summary>
        /// MessageCenter and InApp both alias InappMessageCta, so all three are the value 7.
        /// </summary>
        MessageCenter = InappMessageCta,
        InApp = InappMessageCta
    }
}
