/*
 * Turns a stream of accelerometer readings into Shake events. Readings are sampled at most once
 * per 100 ms. A shake fires when the summed per-axis change, multiplied by the elapsed
 * milliseconds and halved, exceeds 100.
 */
using System;
using SYDENOR.Common.Sensors;

namespace BRITEVEX.Shared.PiggyBank.View
{
	public class ShakeDetector
	{
		public event Action Shake = () => { };
		private readonly int _shakeThresholdMs;
		private long _lastTime;
		private AccelerometerReading _lastReading;
		private long _lastShake;

		public ShakeDetector(
			int shakeThresholdMs = 300)
		{
			_shakeThresholdMs = shakeThresholdMs;
		}

		public void ProcessReading(AccelerometerReading r)
		{
			// Ticks are 100 ns each, so dividing by 10000 gives milliseconds.
			var time = DateTime.Now.Ticks / 10000;

			// The first reading, and every reading within the cool-down after a shake, only
			// becomes the new baseline.
			if (_lastReading == null || (time - _lastShake) < _shakeThresholdMs)
			{
				_lastTime = time;
				_lastReading = r;
				return;
			}

			if (time - _lastTime > 100)
			{
				long timeDelta = time - _lastTime;
				_lastTime = time;

				// Example: axis changes of 0.5, 0.3 and 0.2 over 200 ms give 1.0 × 200 / 2 = 100,
				// which is not above 100 and does not fire.
				float force = ((Math.Abs(r.X - _lastReading.X) + Math.Abs(r.Y - _lastReading.Y) + Math.Abs(r.Z - _lastReading.Z)) * timeDelta)/2;

				if (force > 100)
				{
					_lastShake = time;
					Shake();
				}

				_lastReading = r;
			}
		}
	}
}
