/*
 * Builds the line-win animation. All win lines except index 0 are shown together in one item, then
 * once more each as its own excluded item, with the line sounds in parallel. If a line with index
 * 0 starts on a bonus icon, that first animation plays once, then a second, repeating animation
 * marks in yellow the id-0 icons on that line. Otherwise the first animation repeats. The result
 * is returned as one sequence.
 */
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
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Shared.Common.Model;
using LineActionPlan = ReelsEngine.BaseGame.ActionPlans.Line;

namespace BRITEVEX.Machines.Slots.Games.Game33
{
	public class RockHistoryWildActionPlanBuilder : RegularWildActionPlanBuilder
	{
		#region Constructors
		public RockHistoryWildActionPlanBuilder( ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons, IWildEnumerator wildEnumerator )
			: base( engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator )
		{

		}
		#endregion

		#region Methods
		public override AbstractIntervalAction BuildRegularLineAnimation( List<Line> winLines, List<List<int>> viewReels,
																		  ISpinConfig config, IReelSoundModel sounds )
		{
			List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
			// Icon indexes are flat, with column = index % reelCount and row = index / reelCount.
			// For example, with 5 reels index 7 is reel 2, row 1. Only the line's first icon is
			// checked for a bonus.
			Line winLineWithBonus = winLines.FirstOrDefault( p => p.LineIndex == 0 &&
																  _bonusIcons.Contains( viewReels[ p.IconsIndexes.First() % reelCount ][ p.IconsIndexes.First() / reelCount ] ));

			AnimationLinesData firstAnimatedLines = new AnimationLinesData();
			AnimationLinesDataItem firstLinesDataItem = new AnimationLinesDataItem();
			foreach ( Line winLine in winLines.Where( line => line.LineIndex != 0 ) )
				firstLinesDataItem.LinesBatch.Add( lineModel.GetLine( winLine.LineIndex - 1 ) );
			firstAnimatedLines.Add( firstLinesDataItem );			

			foreach ( Line winLine in winLines.Where( p => p.LineIndex != 0 ) )
			{
				// The variable is reused so that each non-zero line adds its own excluded item
				// after the combined batch.
				firstLinesDataItem = MakeExcludedLineDataItem( winLine, viewReels, -1);
				firstAnimatedLines.Add( firstLinesDataItem );
			}

			AbstractIntervalAction wildAction = LineActionPlan.StartLineAnimations(engine, lineRenderer, firstAnimatedLines, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator);

			if (winLineWithBonus != null)
			{
				// Without a RepeatAction, the line animation and its sound play once before the
				// bonus highlight starts.
				actions.Add(new ParallelAction(new SequenceAction(wildAction), GetStartLineSoundAction(firstAnimatedLines, config, sounds)));

				AnimationLinesData secondAnimatedLines = new AnimationLinesData();
				AnimationLinesDataItem secondLinesDataItem = new AnimationLinesDataItem();
				foreach (int iconIndex in winLineWithBonus.IconsIndexes)
				{
					int iconIndexX = iconIndex % reelCount;
					int iconIndexY = iconIndex / reelCount;
					int currentIcon = viewReels[iconIndexX][iconIndexY];

					// Only positions holding icon 0 on the bonus line get a yellow bound line and
					// an icon entry. If there are none, the item stays empty.
					if (currentIcon == 0)
					{
						secondLinesDataItem.LinesBatch.Add(new ColoringLine(Color.Yellow, lineModel.GetSymbolBoundLine(iconIndex).Line));
						secondLinesDataItem.IconsBatch.Add(new IconIndex(iconIndexX, iconIndexY, currentIcon, true));
					}
				}

				secondAnimatedLines.Add(secondLinesDataItem);

				AbstractIntervalAction successLineAction = LineActionPlan.StartLineAnimations(engine, lineRenderer, secondAnimatedLines, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator);

				// The bonus highlight repeats, and no sound action goes with it.
				actions.Add(new ParallelAction(new RepeatAction(successLineAction)));
			}
			else
				actions.Add(new ParallelAction(new RepeatAction(wildAction), GetStartLineSoundAction(firstAnimatedLines, config, sounds)));

			return new SequenceAction(actions);
		}
		#endregion
	}
}
