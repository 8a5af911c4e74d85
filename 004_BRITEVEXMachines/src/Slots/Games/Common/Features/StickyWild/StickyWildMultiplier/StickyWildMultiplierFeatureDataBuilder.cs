/*
 * Extends the sticky-wild data builder with per-position multipliers. ICON feature states from the
 * previous and current responses become flat multiplier arrays indexed by position. The base
 * builder's sticky positions are paired with their current multiplier, and positions whose
 * multiplier rose above the single value are flagged for animation. The flags decide whether
 * double or triple animations play and which multiplier is sounded. The
 * StickyWildMultiplierFeatureModelDto declared here carries the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Core.Utils;

using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.StickyIcon;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.StickyWild.StickyWildMultiplier
{
	internal class StickyWildMultiplierFeatureDataBuilder : StickyWildFeatureDataBuilder
	{
		private readonly int _singleMultiplier;
		private readonly int _doubleMultiplier;
		private readonly int _tripleMultiplier;

		public StickyWildMultiplierFeatureDataBuilder(int singleMultiplier, int doubleMultiplier, int tripleMultiplier)
		{
			_singleMultiplier = singleMultiplier;
			_doubleMultiplier = doubleMultiplier;
			_tripleMultiplier = tripleMultiplier;
		}

		public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
		{
			IconStickyPositionState[] prevIconStickyPositionState;
			int[] prevIconPositionMultiplier;
			// The previous response is used when present, else the current one. Previous
			// multipliers and base sticky positions are read only if that response has free spins;
			// otherwise both stay empty and the result has no entries. A null PreviousResponse
			// yields an empty multiplier array, so nothing gets flagged.
			var currentResponse = (featureContext.PreviousResponse ?? featureContext.CurrentResponse);
			if (currentResponse.FreeSpins.Count > 0)
			{
				prevIconPositionMultiplier = GetIconPositionWithMultiplier(featureContext.PreviousResponse);
				prevIconStickyPositionState = ((StickyWildFeatureModelDto) base.CustomCalculateModelDto(featureContext)).StickyIconsPosition;
			}
			else
			{
				prevIconPositionMultiplier = Array<int>.Empty;
				prevIconStickyPositionState = Array<IconStickyPositionState>.Empty;
			}

			var currentIconPositionMultiplier = GetIconPositionWithMultiplier(featureContext.CurrentResponse);

			// ViewReels.Count is passed as the reel count used to turn reel and line indices into
			// flat positions.
			IconStickyPositionStateWithMultiplier[] stickyIconsPositionWithMultiplier = AddMultiplierToIconSticky(prevIconPositionMultiplier, currentIconPositionMultiplier, prevIconStickyPositionState, featureContext.CurrentResponse.ViewReels.Count);

			// Only positions whose multiplier changed count, so a wild that was already doubled on
			// the previous spin does not replay the double animation.
			bool isShowDoubleWildAnimation = Array.Exists(stickyIconsPositionWithMultiplier, element => element.IsChangeMultiplier && element.Multiplier == _doubleMultiplier);
			bool isShowTripleWildAnimation = Array.Exists(stickyIconsPositionWithMultiplier, element => element.IsChangeMultiplier && element.Multiplier == _tripleMultiplier);

			int maxMultiplier = GetMaxMultiplier(isShowDoubleWildAnimation, isShowTripleWildAnimation);

			return new StickyWildMultiplierFeatureModelDto(stickyIconsPositionWithMultiplier, isShowDoubleWildAnimation, isShowTripleWildAnimation, maxMultiplier);
		}

		/// <summary>
		/// Returns the larger triggered multiplier, or the single value if none was triggered. With
		/// 1, 2 and 3 and only double triggered, max(1, 2) = 2; with neither, 1.
		/// </summary>
		private int GetMaxMultiplier(bool needDouble, bool needTriple)
		{
			var tripleMultiplier = needTriple ? _tripleMultiplier : _singleMultiplier;
			var doubleMultiplier = needDouble ? _doubleMultiplier : _singleMultiplier;
			return Math.Max(tripleMultiplier, doubleMultiplier);
		}

		private IconStickyPositionStateWithMultiplier[] AddMultiplierToIconSticky(int[] prevIconPositionMultiplier, int[] currIconPositionMultiplier, IconStickyPositionState[] stickyIconsPosition, int reelCount)
		{
			var result = new IconStickyPositionStateWithMultiplier[stickyIconsPosition.Length];
			List<int> turnOnIconOnPositions = GetTurnOnIconOnPositions(prevIconPositionMultiplier, currIconPositionMultiplier);

			for (var i = 0; i < stickyIconsPosition.Length; i++)
			{
				var iconPosition = LinearMatrixUtils.GetLinearIndex(stickyIconsPosition[i].ReelIndex, stickyIconsPosition[i].LineIndex, reelCount);
				// A position with no ICON state holds 0 and falls back to the single multiplier.
				// With current values [0, 3, 0], position 1 gets 3 and positions 0 and 2 get the
				// single value.
				var multiplierInPosition = currIconPositionMultiplier[iconPosition] > 0 ? currIconPositionMultiplier[iconPosition] : _singleMultiplier;
				bool needPlayAnimation = turnOnIconOnPositions.Contains(iconPosition);
				result[i] = new IconStickyPositionStateWithMultiplier(stickyIconsPosition[i], multiplierInPosition, needPlayAnimation);
			}

			return result;
		}


		protected override bool IsResponseContainsRestoredIconsIndexes(SpinResponseEx response)
		{
			// Restored icon indexes count only when the response and its indexes exist and it is
			// in free spins or carries a sticky-icon win trigger.
			return response != null && response.RestoredIconsIndexes != null && (response.FreeSpins.Count > 0 || response.FeaturesTrigger.ByWinType(FeaturesType.IconWinStickyFeature).Count() > 0);
		}

		private List<int> GetTurnOnIconOnPositions(int[] prevIconPositionMultiplier, int[] currIconPositionMultiplier)
		{
			var result = new List<int>();
			// Without previous multipliers nothing is flagged. Otherwise the previous array is
			// indexed up to the current array's length, so both responses must share one reel
			// layout.
			if(prevIconPositionMultiplier.Length != 0)
			{
				for (var i = 0; i < currIconPositionMultiplier.Length; i++)
				{
					// With single 1, previous [0, 2, 2] and current [0, 2, 3], only position 2 is
					// flagged: it exceeds 1 and grew.
					if (currIconPositionMultiplier[i] > _singleMultiplier && prevIconPositionMultiplier[i] < currIconPositionMultiplier[i])
					{
						result.Add(i);
					}
				}
			}

			return result;
		}

		private int[] GetIconPositionWithMultiplier(SpinResponseEx response)
		{
			if (response == null || response.FeatureStates == null)
			{
				return Array<int>.Empty;
			}

			// One slot per view cell, reel count times the first reel's height; slots with no ICON
			// state stay 0.
			var featureStateResult = new int[response.ViewReels.Count * response.ViewReels[0].Count];

			foreach (var stateFeature in response.FeatureStates)
			{
				if (stateFeature.FeatureType == "ICON")
				{
					// For an ICON state, the feature id is the flat position and its first value,
					// converted to int, is the multiplier.
					featureStateResult[stateFeature.FeatureId] = Convert.ToInt32(stateFeature.Values[0].value);
				}
			}

			return featureStateResult;
		}
	}

	/// <summary>
	/// Acts as both model and view DTO for the multiplier feature; MaxMultiplierNeedPlaySound holds
	/// the value chosen by GetMaxMultiplier.
	/// </summary>
	public class StickyWildMultiplierFeatureModelDto : IFeatureModelDto, IFeatureViewDto
	{
		public readonly IconStickyPositionStateWithMultiplier[] StickyIconsPosition;
		public readonly bool IsShowDoubleWildAnimation;
		public readonly bool IsShowTripleWildAnimation;
		public readonly int MaxMultiplierNeedPlaySound;

		public StickyWildMultiplierFeatureModelDto(IconStickyPositionStateWithMultiplier[] stickyIconsPosition, bool isShowDoubleWildAnimation, bool isShowTripleWildAnimation, int maxMultiplierNeedPlaySound)
		{
			StickyIconsPosition = stickyIconsPosition;
			IsShowDoubleWildAnimation = isShowDoubleWildAnimation;
			IsShowTripleWildAnimation = isShowTripleWildAnimation;
			MaxMultiplierNeedPlaySound = maxMultiplierNeedPlaySound;
		}
	}
}
