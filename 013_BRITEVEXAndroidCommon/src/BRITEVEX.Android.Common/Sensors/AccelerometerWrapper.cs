/*
 * Adapts an Android accelerometer to IAccelerometer and reports readings as multiples of standard
 * gravity. Start and Stop register or unregister a nested listener on the main thread and set the
 * running flag there. App pause and resume events from the event aggregator unregister and
 * re-register the listener, but only while that flag is set, and they leave the flag unchanged.
 * Dispose first clears the flag and drops both subscriptions and the listener handler. It then
 * unregisters the listener and disposes the sensor objects on the main thread.
 */
using Android.Hardware;
using Evtero;
using SYDENOR.Common.Sensors;
using BRITEVEX.Shared;
using System;

namespace BRITEVEX.Android.Common.Sensors
{
	public class AccelerometerWrapper : IAccelerometer, IDisposable
	{
		/// <summary>
		/// Divisor that turns m/s² into units of g: a reading of 9.81 becomes 1.0, and -4.905
		/// becomes -0.5.
		/// </summary>
		private const float MaxRange = 9.81f;

		private readonly SensorManager _sensorManager;
		private readonly Sensor _accelerometer;
		private readonly IThreadEnvironment _mainThreadEnvironment;
		private readonly SensorEventListener _sensorEventListener;
		/// <summary>
		/// Set by Start and Stop; pause and resume read it so that a stopped sensor is not
		/// re-registered on resume.
		/// </summary>
		private bool _running;
		private readonly IDisposable _onAppPausedSubscription;
		private readonly IDisposable _onAppResumedSubscription;

		public event Action<AccelerometerReading> CurrentValueChanged;

		public AccelerometerWrapper(SensorManager sensorManager, Sensor accelerometer, IThreadEnvironment mainThreadEnvironment,
			RootEventAggregator eventAggregator)
		{
			_sensorManager = sensorManager;
			_accelerometer = accelerometer;
			_mainThreadEnvironment = mainThreadEnvironment;
			_sensorEventListener = new SensorEventListener();

			_sensorEventListener.SensorChanged += OnSensorChanged;

			_onAppPausedSubscription = eventAggregator.AppPaused.Subscribe(_ => OnAppPaused());
			_onAppResumedSubscription = eventAggregator.AppResumed.Subscribe(_ => OnAppResumed());
		}

		public void Start()
		{
			ContextMarshaller.MarshalAsync(_mainThreadEnvironment, () =>
			{
				_sensorManager.RegisterListener(_sensorEventListener, _accelerometer, SensorDelay.Game);
				_running = true;
			});
		}

		public void Stop()
		{
			ContextMarshaller.MarshalAsync(_mainThreadEnvironment, () =>
			{
				_sensorManager.UnregisterListener(_sensorEventListener);
				_running = false;
			});
		}

		public void Dispose()
		{
			_running = false;
			_onAppPausedSubscription.Dispose();
			_onAppResumedSubscription.Dispose();
			_sensorEventListener.SensorChanged -= OnSensorChanged;

			ContextMarshaller.MarshalAsync(_mainThreadEnvironment, () =>
			{
				_sensorManager.UnregisterListener(_sensorEventListener);
				_accelerometer.Dispose();
				_sensorManager.Dispose();
			});
		}

		private void OnSensorChanged(SensorEvent e)
		{
			// Copying the delegate to a local keeps a subscriber that removes itself from causing
			// a null call between the check and the invocation.
			var c = CurrentValueChanged;
			if (c == null)
			{
				return;
			}

			// Values holds the X, Y and Z axes at indexes 0, 1 and 2.
			c(new AccelerometerReading
			{
				X = e.Values[0] / MaxRange,
				Y = e.Values[1] / MaxRange,
				Z = e.Values[2] / MaxRange
			});
		}

		private void OnAppResumed()
		{
			if(_running)
			{
				_sensorManager.RegisterListener(_sensorEventListener, _accelerometer, SensorDelay.Game);
			}
		}

		private void OnAppPaused()
		{
			if (_running)
			{
				_sensorManager.UnregisterListener(_sensorEventListener);
			}
		}

		/// <summary>
		/// Java-backed listener that republishes the platform callbacks as .NET events; each event
		/// starts with a no-op handler, so it can be raised without a null check.
		/// </summary>
		public class SensorEventListener : Java.Lang.Object, ISensorEventListener
		{
			public event Action<Sensor, SensorStatus> AccuracyChanged = (sensor, status) => { };
			public event Action<SensorEvent> SensorChanged = _ => { };

			public void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy)
			{
				AccuracyChanged(sensor, accuracy);
			}

			public void OnSensorChanged(SensorEvent e)
			{
				SensorChanged(e);
			}
		}
	}
}
