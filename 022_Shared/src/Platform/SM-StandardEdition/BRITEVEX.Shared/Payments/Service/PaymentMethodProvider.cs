/*
 * Maps a store purchase type to the payment method used to process it. Most types map one to one,
 * but two types share Appland, and PayPal is routed through Appland when a feature segment is
 * enabled. Unlisted types throw.
 */
using System;
using InAppPurchases;
using BRITEVEX.Payments.API;
using BRITEVEX.Payments.API.Model;
using SM.Segmentation.API;

namespace BRITEVEX.Shared.Payments.Service
{
    public class PaymentMethodProvider : IPaymentMethodProvider
    {
        private readonly IFeatureProvider _featureProvider;

        public PaymentMethodProvider(IFeatureProvider featureProvider)
        {
            _featureProvider = featureProvider;
        }

        public PaymentMethod GetPaymentMethod(PurchaseType purchaseType)
        {
            switch (purchaseType)
            {
                case PurchaseType.Android:
					return PaymentMethod.Android;
                case PurchaseType.Escalate:
	                return PaymentMethod.Appland;
                case PurchaseType.SlottoSocialSlot:
	                return PaymentMethod.Appland;
                case PurchaseType.Amazon:
	                return PaymentMethod.AmazonAppStore;
                case PurchaseType.Apple:
					return PaymentMethod.Apple;
                case PurchaseType.Windows:
					return PaymentMethod.MicrosoftAppStore;
                case PurchaseType.PayPal:
	                // The segment is checked on every call, so a change in segmentation redirects
	                // later PayPal purchases without rebuilding this provider.
	                if (_featureProvider.IsSegmentIdEnabled(GameFeature.PayPalViaAppland))
	                {
		                return PaymentMethod.Appland;
	                }
	                return PaymentMethod.PayPal;
                default:
					// Types such as Unknown are not listed and end here, so callers must supply a
					// type from the mapped set.
					throw new ArgumentOutOfRangeException(nameof(purchaseType),
						"PaymentMethodProvider#getPaymentMethod");
				 }
		}
	}
}
