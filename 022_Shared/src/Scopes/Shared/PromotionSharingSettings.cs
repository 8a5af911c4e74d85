/*
 * Sharing from the UI is on only when the ShareFromUi promotion is enabled and sharing is
 * available. Both values are read on each call.
 */
using BRITEVEX.Promotions.Contracts;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Sharing.API;

namespace BRITEVEX.Shared.Settings
{
    public class PromotionSharingSettings
    {
        private readonly IPromotionProvider _promotionProvider;
        private readonly ISharingAvailabilityProvider _sharingAvailabilityProvider;

        public PromotionSharingSettings(IPromotionProvider promotionProvider, ISharingAvailabilityProvider sharingAvailabilityProvider)
        {
            _promotionProvider = promotionProvider;
            _sharingAvailabilityProvider = sharingAvailabilityProvider;
        }

        public bool SharingEnabled()
        {
            // When the promotion is off, && skips the availability query.
            return _promotionProvider.Promotions.IsEnabled(GamePromotion.ShareFromUi) && _sharingAvailabilityProvider.IsSharingAvailable;
        }
    }
}
