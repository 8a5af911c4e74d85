/*
 * Supplies the default and free-spin reel strips for the fake reels, with an inverted reel-order
 * rule. Each set is prepared from the game's static or free-spin config. If that yields null, the
 * set falls back to the start-game response's reels, reordered by the rule.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config;
using BRITEVEX.Machines.Slots.Components.FakeReels.Config.ReelsConfig;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.FakeReels
{
	public class FortuneReelReelsConfigProvider : ReelsConfigProvider
	{
		public FortuneReelReelsConfigProvider()
			: base(new InvertedReelsOrderRule())
		{
		}

		protected override IReadOnlyList<IReadOnlyList<int>> PrepareDefaultReelSetSource()
		{
			// The ?? fallback applies only when the probe returns null.
			return ReelsProbe.PrepareSpinedReels(ConfigDataSource.SlotParams,
				GetGameConfig().StaticConfig.SpinedReels,
				ConfigDataSource.Random) ?? OrderReelsRule.Apply(ConfigDataSource.StartGameResponse.SpinedReels);
		}

		protected override IReadOnlyList<IReadOnlyList<int>> PrepareFreeReelSetSource()
		{
			return ReelsProbe.PrepareSpinedReels(ConfigDataSource.SlotParams,
					GetGameConfig().FreeSpinConfig.SpinedReels,
					ConfigDataSource.Random) ?? OrderReelsRule.Apply(ConfigDataSource.StartGameResponse.FreeSpinsReels);
		}
	}
}
