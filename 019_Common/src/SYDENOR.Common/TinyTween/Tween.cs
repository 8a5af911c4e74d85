/*
 * Interpolates between two struct values over a duration. Start sets the range and easing, and
 * Update advances time while the tween is running. Each change recomputes the value by passing the
 * time fraction through the scale function and then the lerp function. Pause, Resume and Stop only
 * change state, except that a forced stop jumps to the end.
 */
using System;

namespace SYDENOR.Common.TinyTween
{
	public class Tween<T> : ITween<T>
		where T : struct
	{
		private readonly LerpFunc<T> _lerpFunc;

		private float _currentTime;
		private float _duration;
		private ScaleFunc _scaleFunc;
		private TweenState _state;

		private T _start;
		private T _end;
		private T _value;

		public Tween(LerpFunc<T> lerpFunc)
		{
			if (lerpFunc == null)
				throw new ArgumentNullException(nameof(lerpFunc));
			_lerpFunc = lerpFunc;
			_state = TweenState.Stopped;
		}

		public float Duration => _duration;

		public TweenState State => _state;

		public T StartValue => _start;

		public T EndValue => _end;

		public T CurrentValue => _value;

		public void Start(T start, T end, float duration, ScaleFunc scaleFunc)
		{
			if (duration <= 0)
				throw new ArgumentException("duration must be greater than 0", nameof(duration));
			if (scaleFunc == null)
				throw new ArgumentNullException(nameof(scaleFunc));

			_currentTime = 0;
			_duration = duration;
			_scaleFunc = scaleFunc;
			_state = TweenState.Running;
			_start = start;
			_end = end;

			// Computes the value at progress 0 right away, so CurrentValue is valid before the
			// first Update.
			UpdateValue();
		}

		public void Pause()
		{
			if (_state == TweenState.Running)
				_state = TweenState.Paused;
		}

		public void Resume()
		{
			if (_state == TweenState.Paused)
				_state = TweenState.Running;
		}

		public void Stop(StopBehavior stopBehavior)
		{
			_state = TweenState.Stopped;

			// Skips the jump for a tween that was never started, since it has no scale function
			// yet.
			if (stopBehavior == StopBehavior.ForceComplete && _scaleFunc != null)
			{
				_currentTime = _duration;
				UpdateValue();
			}
		}

		public void Update(float elapsedTime)
		{
			if (_state != TweenState.Running)
				return;

			_currentTime += elapsedTime;
			// Example: with duration 2, four Update(0.5) calls reach 2, which clamps, stops the
			// tween and computes progress 1; a fifth call is ignored.
			if (_currentTime >= _duration)
			{
				_currentTime = _duration;
				_state = TweenState.Stopped;
			}

			UpdateValue();
		}

		private void UpdateValue()
		{
			_value = _lerpFunc(_start, _end, _scaleFunc(_currentTime / _duration));
		}
	}
}
