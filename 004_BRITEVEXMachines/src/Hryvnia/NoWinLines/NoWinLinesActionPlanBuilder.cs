/*
 * Builds the timed action plans that play win-line animations and sounds for a slot game, on top
 * of a wild-aware base builder. Each Build method takes the winning lines and the visible reel
 * grid and turns them into AnimationLinesData. CreateIconInfo maps each distinct winning cell to
 * its reel, row and symbol, and the Create*Item helpers turn those cells into batches of colored
 * symbol-bound lines and icon animations, filtered by the exclusion lists for each mode. SlotState
 * picks the sound model and the exclusion lists, so it must match the current spin mode when a
 * plan is built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.NoWinLinesSlot {
	public class NoWinLinesActionPlanBuilder : RegularWildActionPlanBuilder {
		protected readonly IReelSoundModel RegularSpinSoundModel;
		protected readonly IReelSoundModel FreeSpinSoundModel;
		protected readonly SlotStateProvider SlotState;
		/// <summary>
		/// Icon ids whose cells get no bound line (Lines lists) or no icon animation (Anim lists).
		/// Regular is read by the regular-spin items, Free when IsRegularFreespins or IsAutospins
		/// holds, and Gift when IsFreespins holds.
		/// </summary>
		protected readonly List<int> IconsToExcludeLinesRegular;
		protected readonly List<int> IconsToExcludeLinesFree;
		protected readonly List<int> IconsToExcludeLinesGift;
		protected readonly List<int> IconsToExcludeAnimRegular;
		protected readonly List<int> IconsToExcludeAnimFree;
		protected readonly List<int> IconsToExcludeAnimGift;

		public NoWinLinesActionPlanBuilder(ReelEngine engine,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			FastString animationName,
			IReelAnimationActivator anticipatorActivator,
			IReelAnimationActivator wildActivator,
			IReelAnimationActivator featureActivator,
			List<int> wildIcons,
			List<int> scatterIcons,
			IWildEnumerator wildEnumerator,
			IReelSoundModel regularSpinSoundModel,
			IReelSoundModel freeSpinSoundModel,
			SlotStateProvider slotState,
			List<int> iconsToExcludeLinesRegular,
			List<int> iconsToExcludeLinesFree,
			List<int> iconsToExcludeLinesGift,
			List<int> iconsToExcludeAnimRegular,
			List<int> iconsToExcludeAnimFree,
			List<int> iconsToExcludeAnimGift) : base(engine, lineModel, lineRenderer, animationName, anticipatorActivator,
			wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator) {
			RegularSpinSoundModel = regularSpinSoundModel;
			FreeSpinSoundModel = freeSpinSoundModel;
			SlotState = slotState;
			IconsToExcludeLinesRegular = iconsToExcludeLinesRegular;
			IconsToExcludeLinesFree = iconsToExcludeLinesFree;
			IconsToExcludeAnimRegular = iconsToExcludeAnimRegular;
			IconsToExcludeAnimFree = iconsToExcludeAnimFree;
			IconsToExcludeLinesGift = iconsToExcludeLinesGift;
			IconsToExcludeAnimGift = iconsToExcludeAnimGift;
		}

		public override AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IAnticipationConfig anticipatorConfig,
			IReelSoundModel sounds) {
			// The sounds argument is overwritten here, so the caller's model is ignored. Stopping
			// the start-spin sound runs in parallel with the base scatter animation.
			sounds = SlotState.IsFreespins ? FreeSpinSoundModel : RegularSpinSoundModel;
			var actions = new List<AbstractIntervalAction> {
				ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()),
				base.BuildScatterLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds)
			};
			return new ParallelAction(actions);
		}

		public override AbstractIntervalAction BuildBonusLineAnimation(List<Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IAnticipationConfig anticipatorConfig,
			IReelSoundModel sounds) {
			sounds = SlotState.IsFreespins ? FreeSpinSoundModel : RegularSpinSoundModel;
			// The outer sequence first stops the start-spin sound. It then plays the short blink
			// and the base bonus animation one after the other, and starts the win sound last.
			AnimationLinesData animationLinesData = CreateShortBlinkAnimationData(winLines, viewReels);
			var actions = new List<AbstractIntervalAction> {
				ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()),
				new SequenceAction(new List<AbstractIntervalAction> {
					ActionPlans.Line.StartLineAnimations(engine,
						lineRenderer,
						animationLinesData,
						animationName,
						config.BlinkDuration,
						config.BlinkIterations,
						WildIcons,
						WildEnumerator,
						viewReels,
						wildActivator),
					base.BuildBonusLineAnimation(winLines, viewReels, config, anticipatorConfig, sounds)
				}, true),
				ActionPlans.Sounds.Play(sounds.GetWinSound())
			};
			return new SequenceAction(actions, true);
		}

		public override AbstractIntervalAction BuildAutoSpinsLineAnimation(List<Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IReelSoundModel sounds) {
			// Auto spins reuse the free-spin presentation. CreateFreespinIconAnimationItem also
			// checks IsAutospins, so autospins filter with the Free exclusion lists.
			return BuildFreeSpinsLineAnimation(winLines, viewReels, config, sounds);
		}

		public override AbstractIntervalAction BuildFreeSpinsLineAnimation(List<Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IReelSoundModel sounds) {
			// With no winning lines the plan is only a NoWinDelay pause, with no sound changes.
			if (winLines.Count <= 0) {
				return ActionPlans.Delay((float)config.NoWinDelay);
			}
			AnimationLinesData animationLinesData = CreateShortBlinkAnimationData(winLines, viewReels);
			// The explicit delay of BlinkDuration times BlinkIterations holds the sequence until
			// the blink ends before the win sound is stopped; for example, 0.5 s and 3 iterations
			// give 1.5 s.
			var actions = new List<AbstractIntervalAction> {
				new ParallelAction(new[] {
					ActionPlans.Sounds.Stop(sounds.GetStartSpinSound()),
					ActionPlans.Sounds.Play(sounds.GetWinSound())
				}),
				ActionPlans.Line.StartLineAnimations(engine,
					lineRenderer,
					animationLinesData,
					animationName,
					config.BlinkDuration,
					config.BlinkIterations,
					WildIcons,
					WildEnumerator,
					viewReels,
					wildActivator),
				ActionPlans.Delay(config.BlinkDuration * config.BlinkIterations),
				ActionPlans.Sounds.Stop(sounds.GetWinSound())
			};
			return new SequenceAction(actions);
		}

		public override AbstractIntervalAction BuildRegularLineAnimation(List<Line> winLines,
			List<List<int>> viewReels,
			ISpinConfig config,
			IReelSoundModel sounds) {
			if (winLines.Count <= 0) {
				return ActionPlans.Delay((float)config.NoWinDelay);
			}
			// Item order matters: an empty item first, then one item with every winning cell, then
			// one item per line. Two win lines therefore give four items.
			var animationLinesData = new AnimationLinesData();
			Dictionary<int, IconInfo> iconInfo = CreateIconInfo(winLines, viewReels);
			animationLinesData.Add(new AnimationLinesDataItem());
			animationLinesData.Add(CreateAllLinesAnimationItem(iconInfo));
			foreach (Line winLine in winLines) {
				animationLinesData.Add(CreateSingleLineAnimationItem(winLine, iconInfo));
			}
			// The line animation is wrapped in a RepeatAction. The start-line sound action is
			// built from the same data and runs alongside it.
			var actions = new List<AbstractIntervalAction> {
				new ParallelAction(new[] {
					new RepeatAction(ActionPlans.Line.StartLineAnimations(engine,
						lineRenderer,
						animationLinesData,
						animationName,
						config.BlinkDuration,
						config.BlinkIterations,
						WildIcons,
						WildEnumerator,
						viewReels,
						wildActivator)),
					GetStartLineSoundAction(animationLinesData, config, sounds)
				}),
			};
			return new SequenceAction(actions);
		}


		protected virtual AnimationLinesDataItem CreateAllLinesAnimationItem(IReadOnlyDictionary<int, IconInfo> iconInfo) {
			var animationLinesDataItem = new AnimationLinesDataItem();
			// Keys are distinct cell indexes. Each cell's line color comes from its own symbol,
			// not from the line it belongs to.
			foreach (int index in iconInfo.Keys) {
				if (!IconsToExcludeLinesRegular.Contains(iconInfo[index].IconId)) {
					ColoringLine symbolBoundLine = lineModel.GetSymbolBoundLine(index);
					animationLinesDataItem.LinesBatch.Add(new ColoringLine(GetBoundColor(iconInfo[index].IconId), symbolBoundLine.Line));
				}
				if (!IconsToExcludeAnimRegular.Contains(iconInfo[index].IconId)) {
					animationLinesDataItem.IconsBatch.Add(new IconIndex(iconInfo[index].ReelId, iconInfo[index].RowId, iconInfo[index].IconId, true));
				}
			}
			return animationLinesDataItem;
		}

		protected virtual AnimationLinesDataItem CreateSingleLineAnimationItem(Line line, Dictionary<int, IconInfo> iconInfo) {
			var animationLinesDataItem = new AnimationLinesDataItem();
			// Symbols are taken in line order, so lineIcons[0] is the first cell. The color
			// defaults to that symbol, but the first non-wild symbol wins if one exists: a line of
			// wild, wild, 7, 7 takes the color of 7, and an all-wild line keeps the wild color.
			List<int> lineIcons = line.IconsIndexes.Select(p => iconInfo[p].IconId).ToList();
			Color boundColor = GetBoundColor(lineIcons[0]);
			if (lineIcons.Any(p => !WildIcons.Contains(p))) {
				int firstNonWild = lineIcons.First(p => !WildIcons.Contains(p));
				boundColor = GetBoundColor(firstNonWild);
			}
			
			// Every cell on the line is animated here; only the line exclusion list is applied,
			// and the Anim lists are not read.
			foreach (int index in line.IconsIndexes) {
				animationLinesDataItem.IconsBatch.Add(new IconIndex(iconInfo[index].ReelId, iconInfo[index].RowId, iconInfo[index].IconId, true));
				if (!IconsToExcludeLinesRegular.Contains(iconInfo[index].IconId)) {
					animationLinesDataItem.LinesBatch.Add(new ColoringLine(boundColor, lineModel.GetSymbolBoundLine(index).Line));
				}
			}
			return animationLinesDataItem;
		}

		protected virtual AnimationLinesDataItem CreateFreespinIconAnimationItem(IEnumerable<int> iconsIndexes, Dictionary<int, IconInfo> iconInfo) {
			var animationLinesDataItem = new AnimationLinesDataItem();
			// Scatter cells are skipped outright. A cell passes a check if either mode branch
			// passes, and when no mode flag is set, no lines or icons are added.
			foreach (int index in iconsIndexes.Where(index => !ScatterIcons.Contains(iconInfo[index].IconId))) {
				if (((SlotState.IsRegularFreespins || SlotState.IsAutospins) &&
						!IconsToExcludeLinesFree.Contains(iconInfo[index].IconId)) ||
					(SlotState.IsFreespins && !IconsToExcludeLinesGift.Contains(iconInfo[index].IconId))) {
					Color boundColor = GetBoundColor(iconInfo[index].IconId);
					animationLinesDataItem.LinesBatch.Add(new ColoringLine(boundColor, lineModel.GetSymbolBoundLine(index).Line));
				}
				if (((SlotState.IsRegularFreespins || SlotState.IsAutospins) &&
						!IconsToExcludeAnimFree.Contains(iconInfo[index].IconId)) ||
					(SlotState.IsFreespins && !IconsToExcludeAnimGift.Contains(iconInfo[index].IconId))) {
					animationLinesDataItem.IconsBatch.Add(new IconIndex(iconInfo[index].ReelId, iconInfo[index].RowId, iconInfo[index].IconId, true));
				}
			}
			return animationLinesDataItem;
		}

		protected virtual Dictionary<int, IconInfo> CreateIconInfo(IEnumerable<Line> winLines, IReadOnlyList<List<int>> viewReels) {
			// Distinct keeps cells shared by several lines to one entry, which ToDictionary needs
			// because it rejects duplicate keys.
			List<int> iconIndexes = winLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();
			Dictionary<int, IconInfo> iconInfo = iconIndexes
				.Select(p => new IconInfo {
					OrdinalNumber = p,
					ReelId = p % reelCount,
					RowId = p / reelCount,
					IconId = viewReels[p % reelCount][p / reelCount]
				})
				.ToDictionary(p => p.OrdinalNumber, p => p);
			return iconInfo;
		}

		protected virtual AnimationLinesData CreateShortBlinkAnimationData(List<Line> winLines, List<List<int>> viewReels) {
			var animationLinesData = new AnimationLinesData();
			Dictionary<int, IconInfo> iconInfo = CreateIconInfo(winLines, viewReels);
			// These are the same distinct indexes that key iconInfo, passed again as a sequence
			// for the free-spin filter.
			List<int> iconsIndexes = winLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();
			// As in the regular plan, an empty item comes first, followed by the single filtered
			// item that holds all winning cells.
			animationLinesData.Add(new AnimationLinesDataItem());
			animationLinesData.Add(CreateFreespinIconAnimationItem(iconsIndexes, iconInfo));
			return animationLinesData;
		}

		protected virtual Color GetBoundColor(int index) {
			// Callers pass an icon id, not a cell index. A colored result needs a
			// NoWinLinesLineModel; any other line model yields white for every symbol.
			var nowinLineModel = lineModel as NoWinLinesLineModel;
			if (nowinLineModel == null) {
				return Color.White;
			}
			// Only the first entry of the symbol's color data is used.
			return nowinLineModel.GetColorData(index)[0].Color;
		}
	}
}
