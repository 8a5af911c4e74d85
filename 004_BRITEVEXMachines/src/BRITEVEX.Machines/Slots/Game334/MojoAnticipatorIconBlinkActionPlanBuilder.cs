/*
 * Builds the action sequence that plays a win: paylines and the scatter win go into two animation
 * batches, then the line animation, the line sound and the anticipator stop run together. Icon
 * positions are flat indexes where i % reelCount is the reel and i / reelCount the row, so with 5
 * reels index 7 is reel 2, row 1.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Games.Common;
using Sounds = ReelsEngine.BaseGame.ActionPlans.Sounds;
using LineAnimations = ReelsEngine.BaseGame.ActionPlans.Line;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
	public class MojoAnticipatorIconBlinkActionPlanBuilder : AnticipatorMultiIconBlinkActionPlanBuilder
	{
		public MojoAnticipatorIconBlinkActionPlanBuilder(ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator, int[] blinkIconIndexes = null)
			: base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator, blinkIconIndexes)
		{
		}

		public override Evtero.Actions.AbstractIntervalAction BuildScatterLineAnimation(List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds)
		{
			AnimationLinesData winInstructions = new AnimationLinesData();

			AnimationLinesDataItem winItem = new AnimationLinesDataItem();
			foreach (var l in winLines.Where(p => p.LineIndex != 0))
				winItem.LinesBatch.Add(lineModel.GetLine(l.LineIndex - 1));

			// added is true only when no payline went into the first batch, and it later decides
			// whether the start-spin sound is stopped.
			bool added = winItem.LinesBatch.Count == 0;
			winInstructions.Add(winItem);

			winItem = new AnimationLinesDataItem();
			// Only the first LineIndex 0 entry whose first icon is a scatter symbol on the visible
			// reels is used; any other LineIndex 0 entries are ignored.
			var line = winLines.FirstOrDefault(p => p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));
			if (line != null && line.IconsIndexes != null)
			{
				foreach (var i in line.IconsIndexes)
				{
					winItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(i).Line));
					
					var reelNumber = i % reelCount;
					var iconNumber = i / reelCount;
					
					var iconIndex = viewReels[reelNumber][iconNumber];

					winItem.IconsBatch.Add(new IconIndex(reelNumber, iconNumber, iconIndex, true));
				}
			}
			// The second batch is added even when empty, so winInstructions always holds two items
			// with the paylines first.
			winInstructions.Add(winItem);

			var actions = new List<Evtero.Actions.AbstractIntervalAction>();
			if (added)
				actions.Add(Sounds.Stop(sounds.GetStartSpinSound()));
			// The line animation, its sound and the anticipator stop start side by side, after the
			// optional sound stop.
			actions.Add(new Evtero.Actions.ParallelAction(
				LineAnimations.StartLineAnimations(
					engine,
					lineRenderer,
					winInstructions,
					animationName,
					config.BlinkDuration,
					config.BlinkIterations,
					WildIcons,
					WildEnumerator,
					viewReels,
					wildActivator
				),
				Common.RegularWildActionPlans.Sounds.StartLineSound(engine, winInstructions, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, false),
				BuildStopAnticipatorAnimations(anticipatorConfig)));
			return new Evtero.Actions.SequenceAction(actions);
		}
	}
}
