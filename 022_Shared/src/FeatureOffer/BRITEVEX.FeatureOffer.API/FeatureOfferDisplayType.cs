/*
 * Undefined, None and Default all share the value 0, so they cannot be told apart at runtime.
 */
namespace BRITEVEX.FeatureOffer.API {
    public enum FeatureOfferDisplayType {
        Undefined = 0,
        InPopupsQueue = 1,
        AboveAndImmediately = 2,
        None = Undefined,
        Default = Undefined
    }
}
