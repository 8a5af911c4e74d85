namespace BRITEVEX.FeatureOffer.API {
    public enum FeatureOfferDisplayType {
        Undefined = 0,
        InPopupsQueue = 1,
        AboveAndImmediately = 2,
        // the names the in-app message's offer actions give an offer with no display of its own
        None = Undefined,
        Default = Undefined
    }
}
