/*
 * Rewrites the middle reel (index 2) of a fake reel set to match the middle-reel mode. The mode is
 * held in a static field set through SetMode, so every instance shares it. A first cell equal to
 * the second is read as a reel already holding tall two-cell symbols. Fortune mode turns the reel
 * into single cells via SmallIconsMapping; Quad mode turns it into pairs via the injected tall
 * mapping. Any other mode leaves the reel untouched.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components.FakeReels.Models;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain;
using BRITEVEX.Machines.Slots.Components.FakeReels.RulesChain.Dto;
using BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.ViewReels;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.FakeReels
{
	public class FortuneReelReplaceMiddleReelRule : AbstractRulesChainHandler<IFakeReelSet>
	{
		private readonly Dictionary<int, int> _tallIconsMapping;
		private static FortuneReelMiddleReelMode currentMode;

		public FortuneReelReplaceMiddleReelRule(Dictionary<int, int> tallIconsMapping)
		{
			_tallIconsMapping = tallIconsMapping;
		}

		public static void SetMode(FortuneReelMiddleReelMode mode)
		{
			currentMode = mode;
		}

		public override void Process(IFakeReelSet model, IRuleData data)
		{
			Replace(model);
		}

		private void Replace(IFakeReelSet model)
		{
			var reelTall = model[2];

			if (currentMode == FortuneReelMiddleReelMode.Fortune)
			{
				// Tall layout to small layout: the first half takes every second cell mapped to
				// its small id, and the second half repeats the first half. Example with 4 cells
				// [A,A,B,B]: the result is [a,b,a,b], where a and b are the mapped ids.
				if (reelTall[0].Id == reelTall[1].Id)
				{
					for (var i = 0; i < reelTall.Count / 2; i++)
					{
						var iconInfo = reelTall[i];
						var convertedValue = 0;
						FortuneReelConstants.SmallIconsMapping.TryGetValue(reelTall[i * 2].Id, out convertedValue);
						// A missing key, or a mapping to 0, keeps the original id because
						// TryGetValue leaves 0.
						iconInfo.Id = convertedValue == default(int) ? reelTall[i * 2].Id : convertedValue;
						iconInfo.Type = reelTall[i * 2].Type;
					}

					for (var i = reelTall.Count / 2; i < reelTall.Count; i++)
					{
						var iconInfo = reelTall[i];
						iconInfo.Id = reelTall[i - reelTall.Count / 2].Id;
						iconInfo.Type = reelTall[i - reelTall.Count / 2].Type;
					}
				}
				else
				{
					foreach (var symbolInfo in reelTall)
					{
						var convertedValue = 0;
						FortuneReelConstants.SmallIconsMapping.TryGetValue(symbolInfo.Id, out convertedValue);
						symbolInfo.Id = convertedValue == default(int) ? symbolInfo.Id : convertedValue;
					}
				}
			}
			else if (currentMode == FortuneReelMiddleReelMode.Quad)
			{
				if (reelTall[0].Id == reelTall[1].Id)
				{
					foreach (var symbolInfo in reelTall)
					{
						var convertedValue = 0;
						_tallIconsMapping.TryGetValue(symbolInfo.Id, out convertedValue);
						symbolInfo.Id = convertedValue == default(int) ? symbolInfo.Id : convertedValue;
					}
				}
				else
				{
					// Small layout to tall layout: each cell of the second half is mapped and
					// written to a pair of cells starting at twice its offset. Example with 4
					// cells [A,B,C,D]: cell 2 fills cells 0 and 1, then cell 3 fills cells 2 and
					// 3, giving [c,c,d,d].
					for (var i = reelTall.Count / 2; i < reelTall.Count; i++)
					{
						var replaceSource = (i - reelTall.Count / 2) * 2;
						var iconInfo = reelTall[replaceSource];
						var convertedValue = 0;
						_tallIconsMapping.TryGetValue(reelTall[i].Id, out convertedValue);
						iconInfo.Id = convertedValue == default(int) ? reelTall[i].Id : convertedValue;
						iconInfo.Type = reelTall[i].Type;
						reelTall[replaceSource + 1].Id = iconInfo.Id;
						reelTall[replaceSource + 1].Type = iconInfo.Type;
					}
				}
			}
		}
	}
}
