/*
 * Counts a number shown on a scene node from a start value to an end value over a given time. A
 * ProgressAnimator created at construction is driven by the node's frame pulse and starts at the
 * initial value. It calls SetWinText with each intermediate value and OnProgressAnimatorEnd when
 * done. The built FuncIntervalAction only starts it with the target and the duration.
 */
using System;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
	public class CoinsAnimationAction : BaseAction
	{
		private readonly AbstractNode _coinsSceneObject;
		private readonly double _endCoinsValue;
		private readonly Func<double, string> _endCoinsFormatFunc;
		private readonly Func<double, string> _progressCoinsFormatFunc;
		private readonly float _animationTime;
		private readonly ProgressAnimator _progressAnimator;

		public CoinsAnimationAction(AbstractNode coinsSceneObject, double initialCoinsValue, double endCoinsValue, Func<double, string> endCoinsFormatFunc, Func<double, string> progressCoinsFormatFunc, float animationTime = 500)
		{
			_coinsSceneObject = coinsSceneObject;
			_endCoinsValue = endCoinsValue;
			_animationTime = animationTime;
			_endCoinsFormatFunc = endCoinsFormatFunc;
			_progressCoinsFormatFunc = progressCoinsFormatFunc;
			_progressAnimator = _progressAnimator = new ProgressAnimator(_coinsSceneObject.GetFramePulse(), initialCoinsValue, SetWinText, null, OnProgressAnimatorEnd, false);
		}

		protected override AbstractIntervalAction Build()
		{
			return new FuncIntervalAction(() => _progressAnimator.Animate(_endCoinsValue, _animationTime), true);
		}

		private void OnProgressAnimatorEnd()
		{
			// The final text applies the end formatter to the exact target, replacing whatever the
			// last progress step displayed.
			_coinsSceneObject.ChangeText(_endCoinsFormatFunc(_endCoinsValue));
		}

		private void SetWinText(double value)
		{
			_coinsSceneObject.ChangeText(_progressCoinsFormatFunc(value));
		}

		public override void End()
		{
			// Disposing the animator here ties its lifetime to the action.
			_progressAnimator.DisposeIfNotNull();
			base.End();
		}
	}
}
