/*
 * Makes reel win lines blink by driving their alpha. Each cycle holds alpha at 255 for the
 * duration and then fades it from 255 to 0 over the same duration. The pair repeats iterations
 * times, and every value is pushed to the drawable lines through LineRenderUtils.
 */
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Components.Utils;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
	public class GeneralWinBlinkAction : BaseAction
	{
		private readonly IReelsLinesObject _renderer;
		private readonly float _duration;
		private readonly int _iterations;

		public GeneralWinBlinkAction(IReelsLinesObject renderer, float duration, int iterations)
		{
			_renderer = renderer;
			_duration = duration;
			_iterations = iterations;
		}

		protected override AbstractIntervalAction Build()
		{
			var show = CreateInterpolateAction(255, 255);
			var hide = CreateInterpolateAction(255, 0);

			return new RepeatInterval(new SequenceInterval(show, hide), _iterations);
		}

		private void OnAlphaChanged(byte alpha)
		{
			LineRenderUtils.UpdateDrawableLinesAlpha(_renderer, alpha);
		}

		private InterpolateIntervalAction<byte> CreateInterpolateAction(byte from, byte to)
		{
			// Linear blend truncated to a byte: halfway from 255 to 0 gives 127.5, which is stored
			// as 127.
			var interpolate = new InterpolateIntervalAction<byte>().WithParameters(_duration, from, to, (v1, v2, amount) => (byte)(v1 + (v2 - v1) * amount));
			interpolate.ValueChange += OnAlphaChanged;
			return interpolate;
		}
	}
}
