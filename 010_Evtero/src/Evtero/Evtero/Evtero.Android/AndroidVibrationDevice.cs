/*
 * Drives the Android Vibrator service. The service is looked up on first use and cached, Vibrate
 * sends a pulse whose length comes from the vibration type, and Cancel stops any vibration.
 */
using System;
using Android.Content;
using Android.OS;
using Evtero.Device;

namespace Evtero.Android
{
	public sealed class AndroidVibrationDevice : IVibrationDevice
	{
		// value chosen: no file of the sources gives the length of the default pulse
		private const long DefaultPulseMs = 100;

		private readonly Context _context;
		private Vibrator _vibrator;

		public AndroidVibrationDevice(Context context)
		{
			_context = context;
		}

		public bool Mute { get; set; }

		private Vibrator Vibrator
		{
			get { return _vibrator ?? (_vibrator = (Vibrator)_context.GetSystemService(Context.VibratorService)); }
		}

		public void Vibrate(VibrateType type)
		{
			// Mute silences Vibrate only; Cancel still works while muted.
			if (Mute)
				return;
			var vibrator = Vibrator;
			// With no service or no vibrator hardware, the call does nothing.
			if (vibrator == null || !vibrator.HasVibrator)
				return;
			vibrator.Vibrate(GetPulseMs(type));
		}

		public void Cancel()
		{
			var vibrator = Vibrator;
			if (vibrator != null)
				vibrator.Cancel();
		}

		private static long GetPulseMs(VibrateType type)
		{
			switch (type)
			{
				case VibrateType.Default:
					return DefaultPulseMs;
				default:
					// A type with no mapped pulse length throws instead of vibrating.
					throw new ArgumentOutOfRangeException(nameof(type), type, "no pulse for this vibration type");
			}
		}
	}
}
