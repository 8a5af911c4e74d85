/*
 * Vibrates the device and cancels vibration through the system Vibrator service. The service
 * lookup in the constructor, Vibrate and CancelVibration all run through
 * IThreadEnvironment.Marshal, so the vibrator is only ever touched inside marshaled actions.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Evtero;
using SYDENOR.Common.Device;
using System;

namespace BRITEVEX.Android.Common
{
    public class AndroidVibrationService : IVibrationService
    {
        private readonly IThreadEnvironment _threadEnvironment;

        private Vibrator _vibrator;

        public AndroidVibrationService(Activity activity, IThreadEnvironment threadEnvironment)
        {
            _threadEnvironment = threadEnvironment;

            threadEnvironment.Marshal(() =>
                {
                    _vibrator = (Vibrator)activity.GetSystemService(Context.VibratorService);
                });
        }

        public void Vibrate(TimeSpan time)
        {
            _threadEnvironment.Marshal(() =>
                {
                    // Vibrator.HasVibrator only exists from API 11. The short-circuit skips it on
                    // older devices and assumes a vibrator is present there.
                    if ((int)Build.VERSION.SdkInt < 11 || _vibrator.HasVibrator)
                    {
                        // The duration is truncated to whole milliseconds, so 1.5 s becomes 1500
                        // and 0.9 ms becomes 0.
                        _vibrator.Vibrate((long)time.TotalMilliseconds);
                    }
                });
        }

        public void CancelVibration()
        {
            _threadEnvironment.Marshal(() =>
                {
                    if ((int)Build.VERSION.SdkInt < 11 || _vibrator.HasVibrator)
                    {
                        _vibrator.Cancel();
                    }
                });
        }
    }
}
