/*
 * Drives per-reel anticipation animations and shared "render" icon animations through the state
 * machines of scene objects. The constructor finds one child named reel_<i> for each column. Start
 * posts the icon state to that reel and shows the animation's render icon on first use, keeping a
 * count per animation number. Stop sends the reel to either its end state or its default state,
 * and hides the render icon when the count drops to zero. A reel plays the end transition only if
 * both Start and SetActivatedReel marked it. ResetActivatedReels clears those marks when given
 * reel 0. With a null container the lists stay null, and the calls that use them return early or
 * return 0.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Events;
using Evtero.Scene;
using Evtero.States;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
	internal class AnimatedTransitionsAnticipatorActivator : IReelAnimationActivator
	{
		private readonly SceneObject _anticipatorContainer;
		private readonly AnimatedTransitionsNameConvention _nameConvention;
		private readonly List<SceneObject> _anticipators;
		private List<bool> _activatedReels;
		private List<bool> _preActivatedReels;
		private bool _isImmediatelyStop;

		/// <summary>
		/// Counts, per animation number, how many reels currently show that animation's render
		/// icon. An entry is created at 0 the first time GetRenderIcon looks up that number.
		/// </summary>
		private readonly Dictionary<int, int> _counters = new Dictionary<int, int>();
		/// <summary>
		/// Caches render icon lookups by animation number, null results included, so each
		/// breadth-first search runs at most once per number.
		/// </summary>
		private readonly Dictionary<int, SceneObject> _renderIconsCache = new Dictionary<int, SceneObject>();

		public AnimatedTransitionsAnticipatorActivator(SceneObject anticipatorContainer, int columns, AnimatedTransitionsNameConvention nameConvention)
		{
			if (anticipatorContainer == null)
				return;

			_anticipatorContainer = anticipatorContainer;
			_nameConvention = nameConvention;

			_anticipators = new List<SceneObject>(columns);
			_activatedReels = new List<bool>(columns);
			_preActivatedReels = new List<bool>(columns);

			for (var i = 0; i < columns; i++)
			{
				_anticipators.Add(anticipatorContainer.BFSearch<SceneObject>(FastString.Make("reel_" + i)));
				_activatedReels.Add(false);
				_preActivatedReels.Add(false);
			}
		}

		public void ResetActivatedReels(int reel)
		{
			// Calls for any reel other than 0 are ignored, so the flags and the immediate-stop
			// mark clear only when reel 0 is passed.
			if (reel!=0 || _activatedReels == null)
				return;

			_activatedReels = _activatedReels.Select(i => false).ToList();
			_preActivatedReels = _preActivatedReels.Select(i => false).ToList();
			_isImmediatelyStop = false;
		}

		public void SetImmediatelyStop()
		{
			// After this call, SetActivatedReel marks nothing until the next reset, so Stop sends
			// those reels to the default state rather than the end state.
			_isImmediatelyStop = true;
		}

		public void SetActivatedReel(int reel)
		{
			if (!_isImmediatelyStop && _activatedReels != null)
			{
				_activatedReels[reel] = true;
			}
		}

		public ReelEngine Engine { get; set; }

		public void Start(IReelActivatorParameters parameters)
		{
			if (_preActivatedReels != null)
				_preActivatedReels[parameters.ReelNumber] = true;

			if (_anticipators == null || _anticipators[parameters.ReelNumber] == null)
				return;
			_anticipators[parameters.ReelNumber].StateMachine.PostEvent(
				new ParamEvent<FastString>(_nameConvention.GetIconStateName(parameters.AnimationNumber)));

			var renderIcon = GetRenderIcon(parameters.AnimationNumber);
			if (renderIcon != null)
			{
				// The counter entry exists because GetRenderIcon creates it together with the
				// cache entry. Example: two reels starting animation 3 post "show" once and leave
				// the count at 2.
				var c = _counters[parameters.AnimationNumber];

				if (c == 0)
					renderIcon.StateMachine.PostEvent(
						new ParamEvent<FastString>(FastString.Make("show")));

				_counters[parameters.AnimationNumber]++;
			}
		}

		public void Stop(IReelActivatorParameters parameters)
		{
			if (_anticipators == null || _anticipators[parameters.ReelNumber] == null)
				return;
			var current = _anticipators[parameters.ReelNumber];

			// A reel counts as activated only when both lists are true for it. For example,
			// SetActivatedReel without a matching Start gives false, so the default state is
			// posted.
			var activations = _activatedReels.Select((t, i) => t == _preActivatedReels[i] && t).ToList();

			// An event is posted only when some child state machine is outside its default state,
			// so an idle anticipator receives nothing.
			if ( current.StateMachine.Children.Any(c => !((State)c).ActiveStates.Contains(c.FindStateById(_nameConvention.GetDefaultStateName()))))
				current.StateMachine.PostEvent(activations[parameters.ReelNumber]
					? new ParamEvent<FastString>(_nameConvention.GetEndStateName())
					: new ParamEvent<FastString>(_nameConvention.GetDefaultStateName()));

			SceneObject renderIcon;
			if (_renderIconsCache.TryGetValue(parameters.AnimationNumber, out renderIcon) && renderIcon != null)
			{
				_counters[parameters.AnimationNumber]--;
				var count = _counters[parameters.AnimationNumber];

				// Example: a count of 2 drops to 1 and the icon stays shown; dropping from 1 to 0
				// posts "default". A Stop without a matching Start would take 0 to -1, and the
				// count is reset to 0.
				if (count == 0)
					renderIcon.StateMachine.PostEvent(
						new ParamEvent<FastString>(FastString.Make("default")));
				else
				if (count < 0)
					_counters[parameters.AnimationNumber] = 0;
			}

			// Both marks are cleared for this reel, so its next Start begins from an unmarked
			// state.
			_activatedReels[parameters.ReelNumber] = false;
			_preActivatedReels[parameters.ReelNumber] = false;
		}

		public float AnimationDuration(IReelActivatorParameters parameters)
		{
			AbstractIntervalAction action;
			// Returns the duration of the action named after the icon state. It returns 0 when the
			// reel index is out of range or when the anticipator or the action is missing.
			if (_anticipators != null && parameters.ReelNumber < _anticipators.Count && _anticipators[parameters.ReelNumber] != null && _anticipators[parameters.ReelNumber].Actions.TryGetValue(_nameConvention.GetIconStateName(parameters.AnimationNumber), out action))
			{
				return action.Duration;
			}
			return 0;
		}

		private SceneObject GetRenderIcon(int iconNumber)
		{
			SceneObject renderIcon;
			if (_renderIconsCache.TryGetValue(iconNumber, out renderIcon))
			{
				return renderIcon;
			}

			renderIcon = _anticipatorContainer.BFSearch<SceneObject>(_nameConvention.GetRenderIconName(iconNumber));

			_renderIconsCache[iconNumber] = renderIcon;
			_counters[iconNumber] = 0;

			return renderIcon;
		}
	}
}
