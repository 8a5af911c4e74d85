/*
 * Drives the explode-and-fall step after a win. Win-line icon indexes are flat: reel = idx %
 * ReelCount and row = idx / ReelCount, so with 5 reels index 7 is reel 2, row 1. Positions are
 * grouped by reel, and one bang animation runs per grouped position under a single explode sound.
 * Then an ExplodeReelAction runs in parallel for every reel that has exploded positions.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Control.IconActions;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.FreeFallSlot;
using BRITEVEX.Machines.Slots.FreeFallSlot.Engine;

namespace BRITEVEX.Machines.Slots.Components.Actions.FreeFall
{
	internal class SlotExplodeAction : BaseAction
	{
		private readonly FreeFallReelsEngine _engine;
		private readonly List<Line> _winLines;
		private readonly List<List<int>> _oldViewReels;
		private readonly List<List<int>> _newViewReels;
		private readonly ISpinConfig _config;
		private readonly IReelSoundModel _sounds;
		private readonly List<int> _wildIcons;

		internal SlotExplodeAction(FreeFallReelsEngine engine, List<Line> winLines, List<List<int>> oldViewReels,
			List<List<int>> newViewReels, ISpinConfig config, IReelSoundModel sounds, List<int> wildIcons)
		{
			_engine = engine;
			_winLines = winLines;
			_oldViewReels = oldViewReels;
			_newViewReels = newViewReels;
			_config = config;
			_sounds = sounds;
			_wildIcons = wildIcons;
		}

		/// <summary>
		/// Returns the smallest non-wild icon id among all exploded positions, or -1 when only
		/// wilds exploded. This id selects the explode sound.
		/// </summary>
		protected int GetMaxIconId(List<Line> winLines, List<List<int>> viewReels)
		{
			var reelCount = _engine.ReelConfig.ReelCount;
			var explodedIconIds = winLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();
			var nonWildExploded = explodedIconIds.Select(p => viewReels[p % reelCount][p / reelCount])
				.Except(_wildIcons).ToList();

			return nonWildExploded.Count > 0 ? nonWildExploded.Min() : -1;
		}

		protected override AbstractIntervalAction Build()
		{
			var reels = FillReelArrays();
			var actions = new List<AbstractIntervalAction>();
			var bangAnimations = CollectBangAnimationActions(_engine, _oldViewReels, reels);
			if (bangAnimations.Count > 0)
			{
				var sound = ((FreeFallIconModel) _engine.IconModel).GetExplodeSound(GetMaxIconId(_winLines, _oldViewReels));
				// Stopping first makes the sound restart if it is still playing from an earlier
				// explosion.
				actions.Add(new StopSoundAction(sound));
				actions.Add(new PlaySoundAction(sound));
				actions.Add(new ParallelAction(bangAnimations));
			}

			var reelActions = new List<AbstractIntervalAction>();
			for (var i = 0; i < _engine.ReelConfig.ReelCount; i++)
			{
				if (reels[i] != null)
				{
					reelActions.Add(new ExplodeReelAction(_engine, i, reels[i].Array, _newViewReels, _config, _sounds));
				}
			}
			actions.Add(new ParallelAction(reelActions));
			return actions.Count == 0 ? (AbstractIntervalAction) new EmptyAction() : new SequenceAction(actions);
		}

		/// <summary>
		/// Reels without exploded positions stay null, and both the bang collection and the
		/// per-reel loop skip them. Every win line adds its indexes, including positions shared
		/// between lines.
		/// </summary>
		private SetArray<int>[] FillReelArrays()
		{
			var reels = new SetArray<int>[_engine.ReelConfig.ReelCount];
			foreach (var line in _winLines)
			{
				foreach (var idx in line.IconsIndexes)
				{
					var reel = idx % _engine.ReelConfig.ReelCount;
					var pos = idx / _engine.ReelConfig.ReelCount;
					if (reels[reel] == null)
						reels[reel] = new SetArray<int>();
					reels[reel].Add(pos);
				}
			}
			return reels;
		}

		/// <summary>
		/// Overridable hook that builds one ExplodeIconAction per entry. It passes the entry's
		/// index i within the reel's array, not the row itself.
		/// </summary>
		protected virtual List<AbstractIntervalAction> CollectBangAnimationActions(FreeFallReelsEngine engine,
			List<List<int>> oldViewReels, SetArray<int>[] reels)
		{
			var result = new List<AbstractIntervalAction>();
			for (var reel = 0; reel < engine.ReelConfig.ReelCount; reel++)
			{
				for (var i = 0; reels[reel] != null && i < reels[reel].Array.Length; i++)
				{
					result.Add(new ExplodeIconAction(_engine, oldViewReels, reels, reel, i));
				}
			}
			return result;
		}
	}
}
