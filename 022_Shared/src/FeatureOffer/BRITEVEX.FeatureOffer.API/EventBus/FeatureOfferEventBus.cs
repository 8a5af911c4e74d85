/*
 * Topic and event names for feature offer purchases: a plain success event and two variants that
 * carry quantity or price.
 */
namespace BRITEVEX.FeatureOffer.API.EventBus {
    public static class FeatureOfferEventBus {
        public const string FeatureOfferTopic = "FeatureOfferTopic";
        public const string FeatureOfferBoughtSuccessfully = "FeatureOfferBoughtSuccessfully";
        public const string FeatureOfferBoughtSuccessfullyWithQuantity = "FeatureOfferBoughtSuccessfullyWithQuantity";
        public const string FeatureOfferBoughtSuccessfullyWithPrice = "FeatureOfferBoughtSuccessfullyWithPrice";
    }
}
