/*
 * Records where a feature was opened from; Unknown is 0, so an unset field of this type reads as
 * Unknown.
 */
namespace BRITEVEX.Contracts.Features
{
    public enum FeatureOpenSourceType
    {
        Unknown,
        InApp,
        Banner,
        LobbyMenu,
        MachineBottomPanel,
        UnlockFeaturePopup,
        InAppOffer
    }
}
