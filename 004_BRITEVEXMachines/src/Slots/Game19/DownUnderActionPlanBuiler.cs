/*
 * Builds the action sequence that plays a spin's winning pay lines together with a scatter win.
 * BuildScatterLineAnimation splits the win lines into two animation groups, with ordinary pay
 * lines first and scatter positions second. It passes both groups to the shared line animation,
 * and in parallel runs a sound sequence built by StartScatterLineSound. When no ordinary line won,
 * the start-spin sound is stopped before anything else plays.
 */
using System.Collections.Generic;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Components;
using System.Linq;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using Evtero;
using Evtero.Ext;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.SoundData;
using Evtero.Scene;
using static ReelsEngine.BaseGame.ActionPlans;
using static BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using static ReelsEngine.BaseGame.ActionPlans;
using Sounds = BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans.Sounds;
using Evtero.Actions;

namespace BRITEVEX.Machines.Slots.Games.Game19
{    
    class DownUnderActionPlanBuiler : RegularWildActionPlanBuilder
	{
        public DownUnderActionPlanBuiler (ReelEngine engine, ILineModel lineModel, IReelsLinesObject lineRenderer, FastString animationName, IReelAnimationActivator anticipatorActivator, IReelAnimationActivator wildActivator, IReelAnimationActivator featureActivator, List<int> wildIcons, List<int> scatterIcons,  IWildEnumerator wildEnumerator)
            : base (engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
		}


		/// <summary>
		/// Group order matters: StartScatterLineSound reads group 0 to decide whether ordinary win
		/// sounds play, and group 1 always holds the scatter positions, even when it is empty.
		/// </summary>
		public AbstractIntervalAction BuildScatterLineAnimation (List<Line> winLines, List<List<int>> viewReels, ISpinConfig config, IAnticipationConfig anticipatorConfig, IReelSoundModel sounds, SceneObject scatterBgSound)
        {
            var animationData = new AnimationLinesData();
            var lineData = new AnimationLinesDataItem();

			foreach (var line in winLines.Where(p => p.LineIndex != 0))
            {
				// Line index 0 is skipped here and searched for scatters below, so pay-line
				// indexes are shifted down by one to address the line model.
				lineData.LinesBatch.Add(lineModel.GetLine(line.LineIndex - 1));
            }

	        var hasNoNormalLines = lineData.LinesBatch.Count == 0;

			animationData.Add (lineData);

			lineData = new AnimationLinesDataItem();

			// Icon indexes are row-major ordinals, so with 5 reels index 7 is reel 7 % 5 = 2, row
			// 7 / 5 = 1. A zero-index line counts only when its first icon is a scatter.
			var scatterWinLine = winLines.FirstOrDefault(p =>
				p.LineIndex == 0 && ScatterIcons.Contains(viewReels[p.IconsIndexes.First() % reelCount][p.IconsIndexes.First() / reelCount]));

			if (scatterWinLine != null && scatterWinLine.IconsIndexes != null)
			{
				foreach ( var iconIndex in scatterWinLine.IconsIndexes )
				{
					// Each scatter position gets a yellow outline taken from its symbol bounds,
					// and its icon is queued for animation.
					lineData.LinesBatch.Add(new ColoringLine (Color.Yellow, lineModel.GetSymbolBoundLine (iconIndex).Line));

					var reelId = iconIndex % reelCount;
					var rowId = iconIndex / reelCount;
					var iconId = viewReels[reelId][rowId];

					lineData.IconsBatch.Add(new IconIndex (reelId, rowId, iconId, true));
				}
			}

			animationData.Add(lineData);

			var actions = new List<AbstractIntervalAction>();

			if (hasNoNormalLines)
			{
				// This step is added only when group 0 is empty, meaning the scatter is the only
				// win.
				actions.Add (ActionPlans.Sounds.Stop (sounds.GetStartSpinSound ()));
			}

			actions.Add (new ParallelAction (
				ActionPlans.Line.StartLineAnimations (this.engine, lineRenderer, animationData, animationName, config.BlinkDuration, config.BlinkIterations, WildIcons, WildEnumerator, viewReels, wildActivator),
				StartScatterLineSound(engine, animationData, animationName, config.BlinkDuration, config.BlinkIterations, sounds, WildIcons, scatterBgSound)));

			return new SequenceAction (actions);
        }

		private static AbstractIntervalAction StartScatterLineSound( ReelEngine engine, AnimationLinesData animationData, FastString animation, float blinkDuration, int blinkIterations, IReelSoundModel sounds, List<int> wildIcons, SceneObject scatterBgSound )
		{
			var result = new List<AbstractIntervalAction>();

			if ( animationData[ 0 ].LinesBatch.Count > 0 )
			{
				result.AddRange( Sounds.GetWinningLinesSoundAction( blinkDuration, blinkIterations, sounds, false ) );
			}

			// In the sequence, this event fires after the ordinary win sounds and before the
			// per-line sounds.
			result.Add( new FuncAction(() => scatterBgSound.PostStateMachineEvent((FastString)"onn")) );
			result.AddRange( Sounds.GetSingleLinesSoundActionList( engine, animationData, animation, blinkDuration, blinkIterations, wildIcons ) );

			if ( result.Count > 0 )
			{
				return new SequenceAction( result );
			}

			return new EmptyAction();
		}
	}
}
