/*
 * Reports the blast feature as active only when promotion repository T had its promo enabled at
 * initialization. The current response must also be a respin or lead into the first respin. The
 * promo flag is read once, so later changes are seen only after re-initialization.
 */
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.MultiEngine;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature
{
	public class BlastIconFeatureDetector<T> : FeatureDetectorBase where T : IPromotionRepository
	{
		private bool _isBlastPromoEnabled;

		protected override void OnInitialize(IFeatureInitializeDataContext featureInitializeContext)
		{
			base.OnInitialize(featureInitializeContext);
			// Requires a MultiEngineFeatureInitializeContext. Any other context type throws
			// InvalidCastException here.
			var context = (MultiEngineFeatureInitializeContext)featureInitializeContext;
			_isBlastPromoEnabled = context.PromotionRepositoryProvider.GetRepository<T>().PromoEnabled;
		}

		protected override bool CustomDetect(IResponseFeatureContext featureContext)
		{
			return _isBlastPromoEnabled && (featureContext.CurrentResponse.Respin.WasRespin || featureContext.CurrentResponse.Respin.NextSpinWillBeFirstRespin);
		}
	}
}
