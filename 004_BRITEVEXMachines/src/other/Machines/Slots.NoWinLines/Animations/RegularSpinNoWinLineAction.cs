/*
 * Regular-spin win animation for the no-win-lines slot. It first plays the win sound while all
 * lines blink together. It then walks each line with a nonzero LineIndex once, with sound. After
 * that it repeats a cycle of the all-lines blink followed by each line silently. Per-line items
 * take one color, from the line's first non-wild symbol.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Ext.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines
{
	class RegularSpinNoWinLineAction : RegularSpinLineAction
	{
		public RegularSpinNoWinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
			IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, List<int> wildIcons, BaseSoundSceneObject sound)
			: base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIcons, sound)
		{
		}

		protected override AbstractIntervalAction Build()
		{
			// No winning lines means nothing plays at all.
			if (WinLines.Length == 0)
				return new EmptyAction();
			
			// The same instance is reused as the first step of the repeating cycle, so subclasses
			// that override AllLineBlinkAction change both places.
			var allLineBlinkAction = AllLineBlinkAction();
			var actions = new List<AbstractIntervalAction>
			{
				new PlaySoundAction(WinSound),
				allLineBlinkAction,
				new StopSoundAction(WinSound)
			};
			// The first LazyAction fills this list and the repeat factory reads it by index. The
			// repeat factory must run after that LazyAction, or the list would hold fewer entries
			// than lines.
			var noSoundActions = new List<AbstractIntervalAction>();
			// Entries with LineIndex 0 are left out of the per-line steps.
			var lines = WinLines.Where(l => l.LineIndex != 0).ToList();

			return new SeriesAction(
				new SeriesAction(actions),
				new LazyAction(() =>
				{
					var skippableActions = new List<AbstractIntervalAction>();
					for (int i = 0; i < lines.Count; i++)
					{
						var line = lines[i];
						// Each silent line action is handed to the matching with-sound action, and
						// the same instance is later placed in the repeat cycle. The per-iteration
						// local keeps each closure bound to its own line.
						var noSoundAction = new OnceFactoredLazyAction(() => GetSingleLineWithoutSoundAction(line));
						noSoundActions.Add(noSoundAction);
						skippableActions.Add(new OnceFactoredLazyAction(() => GetSingleLineWithSoundAction(line, noSoundAction)));
					}
					if (skippableActions.Count > 0)
						return new SkippableSeriesAction(skippableActions);
					return new EmptyAction();
				}),
				new RepeatAction(new OnceFactoredLazyAction(() =>
				{
					// Example with lines A and B: the cycle is all-lines blink, A silent, B
					// silent.
					var skippableActions = new List<AbstractIntervalAction>();
					skippableActions.Add(allLineBlinkAction);
					for (int i = 0; i < lines.Count; ++i)
					{
						int index = i;
						skippableActions.Add(noSoundActions[index]);
					}
					if (skippableActions.Count > 0)
						return new SkippableSeriesAction(skippableActions);
					return new EmptyAction();
				}))
			);
		}

		protected override AnimationLinesDataItem CreateAnimationItem(Line line, int wildIconIndex = -1)
		{
			var item = new AnimationLinesDataItem();

			// Rebuilt from every winning line on each call and keyed by cell number, so any cell
			// of this line can be looked up.
			var iconInfo = CreateIconInfo(WinLines, ViewReels);

			var iconIds = line.IconsIndexes.Select(p => iconInfo[p].IconId).ToList();

			// Example: ids [wild, 3, 5] give the color bound to 3; a line made only of wilds keeps
			// the first id's color.
			var color = NoWinLinesUtils.GetBoundColor(iconIds[0], LineModel);

			if (iconIds.Any(p => !WildIcons.Contains(p)))
			{
				var index = iconIds.First(p => !WildIcons.Contains(p));
				color = NoWinLinesUtils.GetBoundColor(index, LineModel);
			}

			foreach (var index in line.IconsIndexes)
			{
				// Every cell of the line adds one icon entry and one outline, all in the single
				// color chosen above.
				item.IconsBatch.Add(new IconIndex(iconInfo[index].ReelId, iconInfo[index].RowId, iconInfo[index].IconId, true));
				item.LinesBatch.Add(new ColoringLine(color, LineModel.GetSymbolBoundLine(index).Line));
			}
			return item;
		}

		private AbstractIntervalAction GetSingleLineWithSoundAction(Line line, AbstractIntervalAction noSoundAction)
		{
			return new SingleLineSoundBlinkAction(Engine, WinLines, GetAnimationItem(line), WildIcons, noSoundAction);
		}

		protected override IEnumerable<ColoringLine> GetColoringLines()
		{
			return NoWinLinesUtils.GetColoringLines(WinLines, ViewReels, Engine, LineModel);
		}

		/// <summary>
		/// Example with 5 reels: cell 12 gives ReelId 2, RowId 2 and IconId viewReels[2][2].
		/// Duplicate cells are removed before ToDictionary, so the keys are unique.
		/// </summary>
		protected virtual Dictionary<int, IconInfo> CreateIconInfo(IEnumerable<Line> winLines, IReadOnlyList<List<int>> viewReels)
		{
			var icons = winLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();
			var reelCount = Engine.ReelConfig.ReelCount;
			var iconInfo = icons.Select(p => new IconInfo
			{
				OrdinalNumber = p,
				ReelId = p % reelCount,
				RowId = p / reelCount,
				IconId = viewReels[p % reelCount][p / reelCount]
			}).ToDictionary(p => p.OrdinalNumber, p => p);
			return iconInfo;
		}
	}
}
