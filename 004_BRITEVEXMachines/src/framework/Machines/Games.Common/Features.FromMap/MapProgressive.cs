/*
 * Turns progressive-meter data from a spin response into a two-bar DTO for a progress bar feature,
 * and defines the DTOs that carry its configuration and payment settings. BuildDto first reads the
 * collecting item values from the trigger config and records an availability status on the
 * builder, then reads state, delta and size for two progress ids to build one bar for collected
 * items and one for spins. ProgressiveConfigStatus is state kept on the builder instance and
 * reflects only the most recent BuildDto call.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.AnimationBuilder.Implementation.ResourceProviders;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.ProgressiveMeter;
using XLog;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MapProgressive
{
	/// <summary>
	/// Immutable bundle of the settings passed in through the constructor; nothing is validated, so
	/// null arrays or dictionaries are stored as given.
	/// </summary>
	public class ProgressiveBarFeatureConfigDto
	{
		public readonly Dictionary<string, ObjectPath> ResourceIdMapping;
		public readonly string ProgressBarSegmentationId;
		public readonly IProgressiveBarFeatureActionBuilder ActionBuilder;
		public readonly float PersonageOfFailAppearValue;
		public readonly int CollectingItemProgressId;
		public readonly int SpinsProgressId;
		public readonly bool DisableBottomPanelOnFs;
		public readonly string[] EnableBottomPanelAfterBonus;

		public ProgressiveBarFeatureConfigDto(
				Dictionary<string, ObjectPath> resourceIdMapping,
				string progressBarSegmentationId,
				IProgressiveBarFeatureActionBuilder actionBuilder,
				float personageOfFailAppearValue,
				int collectingItemProgressId,
				int spinsProgressId,
				bool disableBottomPanelOnFs,
				string[] enableBottomPanelAfterBonus)
		{
			ResourceIdMapping = resourceIdMapping;
			ProgressBarSegmentationId = progressBarSegmentationId;
			ActionBuilder = actionBuilder;
			PersonageOfFailAppearValue = personageOfFailAppearValue;
			CollectingItemProgressId = collectingItemProgressId;
			SpinsProgressId = spinsProgressId;
			DisableBottomPanelOnFs = disableBottomPanelOnFs;
			EnableBottomPanelAfterBonus = enableBottomPanelAfterBonus;
		}
	}
	
	public class ProgressiveBarFeatureDataBuilder : IProgressiveBarFeatureDataBuilder
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("ProgressiveBarFeatureDataBuilder");
		
		
		private readonly float _personageOfFailAppearValue;
		private readonly int _collectingItemProgressId;
		private readonly int _spinsProgressId;
		/// <summary>
		/// Minimum number of collecting item values needed to build a DTO; only the first two
		/// values are read even when more exist.
		/// </summary>
		private const int CollectingItemsCount = 2;

		public ProgressiveConfigStatus ProgressiveConfigStatus { get; private set; }

		/// <summary>
		/// The percentage-like float scales the spins bar size to find the threshold for the fail
		/// character, and the two ids pick which progress entries of the spin response are read.
		/// </summary>
		public ProgressiveBarFeatureDataBuilder(float personageOfFailAppearValue , int collectingItemProgressId,int spinsProgressId)
		{
			_personageOfFailAppearValue = personageOfFailAppearValue;
			_collectingItemProgressId = collectingItemProgressId;
			_spinsProgressId = spinsProgressId;
		}

		public ProgressiveBarFeatureDto BuildDto(NreFeaturesTrigger[] configTriggers,
			SpinResponseEx spinResponseEx)
		{
			var colleectingItemValues = configTriggers.GetCollectingItemValue().ToList();
			// Status is set before the early return, so callers can tell an unavailable config
			// apart from a built DTO even though BuildDto returns null.
			ProgressiveConfigStatus = colleectingItemValues.Count < CollectingItemsCount ? 
				ProgressiveConfigStatus.Unavailable : ProgressiveConfigStatus.OnPayments;
			Log.Warn($"Number of collecting items  = {colleectingItemValues.Count}");
			if (ProgressiveConfigStatus == ProgressiveConfigStatus.Unavailable)
			{
				return null;
			}
			var firstItem = colleectingItemValues[0];
        
			var secondItem = colleectingItemValues[1];
			
			var collectItemState = spinResponseEx.DynamicIntProgressive.GetProgressState(_collectingItemProgressId);
			var colletItemDelta = spinResponseEx.DynamicIntProgressive.GetProgressDelta(_collectingItemProgressId);
			// The state before this spin is derived by subtracting the delta, for example state 7
			// with delta 2 gives a previous state of 5.
			var collectItemPrevState = collectItemState - colletItemDelta;
			var collectItemMax = spinResponseEx.DynamicIntProgressive.GetProgressSize(_collectingItemProgressId);
			
			var spinsState = spinResponseEx.DynamicIntProgressive.GetProgressState(_spinsProgressId);
			var spinsDelta = spinResponseEx.DynamicIntProgressive.GetProgressDelta(_spinsProgressId);
			var spinsPrevState = spinsState - spinsDelta;
			var spinsMax = spinResponseEx.DynamicIntProgressive.GetProgressSize(_spinsProgressId);
			
			// True only when the delta is positive; a zero or negative delta marks the collect bar
			// as not collecting on this spin.
			bool isCollect = collectItemState > collectItemPrevState;

			// The cast truncates toward zero: spinsMax 20 and a value of 0.25 give an anchor of 5,
			// so needManPush is true once spinsState is 5 or less.
			var personageSpinAnchorValue = (int)(spinsMax * _personageOfFailAppearValue);
			// The spinsMax check keeps an empty bar from qualifying, since a size of 0 gives an
			// anchor of 0 and a state of 0 would otherwise pass.
			bool needManPush = spinsState <= personageSpinAnchorValue && spinsMax > 0;
			
			return new ProgressiveBarFeatureDto(firstItem,
				secondItem,
				new ProgressiveBarInfo(collectItemPrevState,collectItemState,collectItemMax, isCollect),
				new ProgressiveBarInfo(spinsPrevState,spinsState,spinsMax, true),
				needManPush);
		}
	}

	/// <summary>
	/// Mutable holder for payment-related settings; fields stay public and writable after
	/// construction.
	/// </summary>
	public class ProgressiveBarFeaturePaymentsDto
	{
		public bool CheckFeatureActive;
		public Segmentation.API.GameFeature PaymentFeatureName;
		public Payments.API.Model.TransactionSourceType PaymentType;
		public Payments.API.Model.PaymentPageType PaymentPageType;

		public ProgressiveBarFeaturePaymentsDto(
			bool checkFeatureActive,
			Segmentation.API.GameFeature paymentFeatureName,
			Payments.API.Model.TransactionSourceType paymentType,
			Payments.API.Model.PaymentPageType paymentPageType)
		{
			CheckFeatureActive = checkFeatureActive;
			PaymentFeatureName = paymentFeatureName;
			PaymentType = paymentType;
			PaymentPageType = paymentPageType;
		}
	}
}
