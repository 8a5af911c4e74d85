/*
 * Builds the animation played for wild icons on winning lines. Each winning line's icon positions
 * are mapped to a reel and row, and the positions whose visible icon is a wild each get a start
 * and a stop action. The result plays the win sound, then runs the line blinking as a timed action
 * alongside all wild starts. It then runs all wild stops and finally stops the sound.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines
{
	internal class WildAnimationBuilder
	{
		private readonly ReelEngine _engine;
		private readonly IReelsLinesObject _lineRenderer;
		private readonly ISpinConfig _config;
		private readonly ILineModel _lineModel;
		private readonly BaseSoundSceneObject _winSound;
		private readonly IEnumerable<Line> _winLines;
		private readonly List<List<int>> _viewReels;
		private readonly IReadOnlyList<int> _wilds;
		/// <summary>
		/// The same animation name is passed to both start and stop, so they target the same
		/// animation.
		/// </summary>
		private readonly FastString _animation;

		public WildAnimationBuilder(ReelEngine engine, IReelsLinesObject lineRenderer, ISpinConfig config,
			ILineModel lineModel, BaseSoundSceneObject winSound, IEnumerable<Line> winLines,
			List<List<int>> viewReels, IReadOnlyList<int> wilds, FastString animation)
		{
			_engine = engine;
			_lineRenderer = lineRenderer;
			_config = config;
			_lineModel = lineModel;
			_winSound = winSound;
			_winLines = winLines;
			_viewReels = viewReels;
			_wilds = wilds;
			_animation = animation;
		}

		public AbstractIntervalAction BuildWildAnimation()
		{
			// Stays 0 when no wild has an action under the empty key, and is then passed as the
			// blink duration.
			var maxSingleAnimDuration = 0f;
			var iconsToAnimate = GetWildsAnimationData();
			var startAnimationActions = new List<AbstractIntervalAction>();
			var stopAnimationActions = new List<AbstractIntervalAction>();
			var blinkLinesAction = new AllLinesBlinkAction(_engine, GetColoringLines(), _lineRenderer, _config);
			foreach (var iconIndex in iconsToAnimate.IconsBatch)
			{
				if (!iconIndex.IsAnimated) continue;
				// The icon is looked up by drawable index with reel 0; its action under the empty
				// key supplies the duration.
				var icon = _engine.IconModel.Icon(0, iconIndex.DrawableIndex, true);
				AbstractIntervalAction action;
				if (icon != null 
					&& icon.Actions.TryGetValue(string.Empty, out action)
					&& action.Duration > maxSingleAnimDuration)
					maxSingleAnimDuration = action.Duration;
				startAnimationActions.Add(StartAnimationOnIcon(iconIndex.Reel, iconIndex.Line));
				stopAnimationActions.Add(StopAnimationOnIcon(iconIndex.Reel, iconIndex.Line));
			}
			// The stop actions run only after both the timed blinking and the starts have
			// finished.
			var mixedAnimation = new SequenceAction(
				new PlaySoundAction(_winSound),
				new ParallelAction(
					new TimedAction(blinkLinesAction, maxSingleAnimDuration),
					new ParallelAction(startAnimationActions)
				),
				new ParallelAction(stopAnimationActions),
				new StopSoundAction(_winSound)
			);
			return mixedAnimation;
		}

		private AnimationLinesDataItem GetWildsAnimationData()
		{
			var animationItem = new AnimationLinesDataItem();
			foreach (var winLine in _winLines)
			{
				foreach (var iconVirtualIndex in winLine.IconsIndexes)
				{
					// Positions are numbered row by row: with 5 reels, index 7 is reel 7 % 5 = 2
					// and row 7 / 5 = 1.
					var reel = iconVirtualIndex % _engine.ReelConfig.ReelCount;
					var row = iconVirtualIndex / _engine.ReelConfig.ReelCount;
					// _viewReels is indexed by reel first, then by row.
					var iconDrawableIndex = _viewReels[reel][row];
					if (_wilds.Contains(iconDrawableIndex))
						animationItem.IconsBatch.Add(new IconIndex(reel, row, iconDrawableIndex, true));
				}
			}
			return animationItem;
		}

		private AbstractIntervalAction StartAnimationOnIcon(int reelIndex, int lineIndex)
		{
			return new FuncAction(() =>
			{
				// The stopped entity is looked up when the action runs, not when it is built.
				var icon = _engine.GetStopedEntity(reelIndex, lineIndex);
				_engine.StartAnimation(icon, _animation);
			}, true);
		}

		private AbstractIntervalAction StopAnimationOnIcon(int reelIndex, int lineIndex)
		{
			return new FuncAction(() =>
			{
				var icon = _engine.GetStopedEntity(reelIndex, lineIndex);
				_engine.StopAnimation(icon, _animation);
			}, true);
		}

		private IEnumerable<ColoringLine> GetColoringLines()
		{
			return NoWinLinesUtils.GetColoringLines(_winLines, _viewReels, _engine, _lineModel);
		}
	}
}
