/*
 * Turns a spin response into a BlastIconFeatureDto that serves as both model and view. It gathers
 * four pieces: blast icons mapped to their configured values, and icons not at previous sticky
 * positions. It also takes sticky icons paired with their win and jackpot index from the
 * BLAST_ICON_FEATURE trigger. Finally it adds the initial win summed over DELAYED_BLAST_ICON
 * states. The view step only casts the model, so the model must be the DTO built here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Utils;
using Newtonsoft.Json;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BlastIconFeature
{
	public class BlastIconFeatureDataBuilder : FeatureDataBuilderBase
	{
		/// <summary>
		/// Keyed by icon id. The value is copied unchanged into BlastIconsInfo for each matching
		/// icon.
		/// </summary>
		private readonly Dictionary<int, int> _blastIconsIds;
		/// <summary>
		/// Keyed by icon id. Sticky icons whose id is absent get jackpot index 0.
		/// </summary>
		private readonly Dictionary<int, int> _iconIndexFastCashJackpots;

		public BlastIconFeatureDataBuilder(Dictionary<int, int> blastIconsIds, Dictionary<int, int> iconIndexFastCashJackpots)
		{
			_blastIconsIds = blastIconsIds;
			_iconIndexFastCashJackpots = iconIndexFastCashJackpots;
		}

		public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
		{
			var blastIconsInfo = GetBlastIconPosition(featureContext);
			var blastAnticipationInfo = GetBlastAnticipationPosition(featureContext);
			double blastIconWin;
			var blastStickyInfo = GetBlastIconPositionWin(featureContext, out blastIconWin);
			var initialWin = GetInitialBlastIconWin(featureContext);
			return new BlastIconFeatureDto(blastIconsInfo, blastAnticipationInfo, blastStickyInfo, blastIconWin, initialWin);
		}

		public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
		{
			// The cast works because BlastIconFeatureDto implements both interfaces. Any other
			// model type throws InvalidCastException.
			return (IFeatureViewDto)featureModelDto;
		}

		/// <summary>
		/// For every configured id, each response icon with that id is added with the configured
		/// value. Dictionary.Add throws ArgumentException if the same key is added twice.
		/// </summary>
		protected Dictionary<ReelLinePositionIconInfo, int> GetBlastIconPosition(IResponseFeatureContext featureContext)
		{
			var blastIcons = new Dictionary<ReelLinePositionIconInfo, int>();
			foreach (var blastId in _blastIconsIds)
			{
				foreach (
					var icon in featureContext.CurrentResponse.Icons.Where(icon => icon.IconId == blastId.Key)
				)
				{
					blastIcons.Add(icon, blastId.Value);
				}
			}
			return blastIcons;
		}

		/// <summary>
		/// Starts from a copy so that removing items does not change the collection being
		/// enumerated. Example: icons at positions 3, 7 and 9 with a previous sticky icon at 7 give
		/// icons at 3 and 9. An empty previous-sticky list keeps every icon.
		/// </summary>
		protected IReadOnlyList<ReelLinePositionIconInfo> GetBlastAnticipationPosition(IResponseFeatureContext featureContext)
		{

			// Items from this collection may not be in the same object instance in StickyIcons
			// So we should use only parameter corresponding to same icon
			var blastAnticipationIcons = featureContext.CurrentResponse.Icons.ToList();

			foreach (var blastAnticipationIcon in featureContext.CurrentResponse.Icons)
			{
				foreach (var previousStickyIcon in featureContext.CurrentResponse.StickyIcons.PreviousStickyIcons)
				{
					if (previousStickyIcon.Position == blastAnticipationIcon.Position)
					{
						blastAnticipationIcons.Remove(blastAnticipationIcon);
						break;
					}
				}
			}

			return blastAnticipationIcons;
		}

		/// <summary>
		/// Only the first BLAST_ICON_FEATURE trigger is read. Each value is deserialized and
		/// matched by its first position against the current sticky icons. Example: wins 50 at
		/// position 4 and 20 at position 8, with the icon at 4 mapped to jackpot 2, give {4: (50,
		/// 2), 8: (20, 0)} and totalWin 70. A value whose first position matches no sticky icon
		/// adds nothing. An empty Positions list makes First throw.
		/// </summary>
		protected Dictionary<ReelLinePositionIconInfo, KeyValuePair<double, int>> GetBlastIconPositionWin(IResponseFeatureContext featureContext, out double totalWin)
		{
			var features = featureContext.CurrentResponse.FeaturesTrigger.ByWinType(FeaturesType.BLAST_ICON_FEATURE).FirstOrDefault();
			var blastIcons = new Dictionary<ReelLinePositionIconInfo, KeyValuePair<double, int>>();
			totalWin = 0;
			if (features != null)
			{
				// Items from this collection may not be in the same object instance in FeaturesTrigger
				// So we should use only StickyIcons parameter
				var stickyIconInfos = featureContext.CurrentResponse.StickyIcons.StickyIcons.ToList();

				foreach (var featureValue in features.Values)
				{
					var winObject = JsonConvert.DeserializeObject<BlastIconFeatureInfo>(featureValue.ToString());

					foreach (var blastIcon in stickyIconInfos)
					{
						if (blastIcon.Position == winObject.Positions.First())
						{
							blastIcons[blastIcon] = _iconIndexFastCashJackpots.ContainsKey(blastIcon.IconId) ? new KeyValuePair<double, int>(winObject.WinAmount, _iconIndexFastCashJackpots[blastIcon.IconId]) : new KeyValuePair<double, int>(winObject.WinAmount, 0);
							totalWin += winObject.WinAmount;
							break;
						}
					}
				}
			}
			return blastIcons;
		}

		/// <summary>
		/// Sums "COINS" over every DELAYED_BLAST_ICON state and returns 0 when there are none.
		/// Example: states of 10 and 15 give 25.
		/// </summary>
		protected double GetInitialBlastIconWin(IResponseFeatureContext featureContext)
		{
			var featureStates = featureContext.CurrentResponse.FeatureStates.ByFeatureType("DELAYED_BLAST_ICON");
			double initialWin = 0;
			// There may be multiple delayed blast icons in a single response!
			if (featureStates.Any())
			{
				foreach (var state in featureStates)
				{
					initialWin += state.GetFeatureStateValue("COINS", Convert.ToDouble);
				}
			}
			return initialWin;
		}
	}
}
