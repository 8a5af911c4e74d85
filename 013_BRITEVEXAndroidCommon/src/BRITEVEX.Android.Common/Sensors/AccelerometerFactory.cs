/*
 * Creates the platform accelerometer by running the work on the main thread environment's task
 * scheduler. It fetches the sensor manager and the default accelerometer and wraps them in
 * AccelerometerWrapper. If any step throws, the error is logged and an AccelerometerStub is
 * returned, so the task yields an IAccelerometer instead of faulting.
 */
using Android.App;
using Android.Content;
using Android.Hardware;
using Evtero;
using SYDENOR.Common.Sensors;
using BRITEVEX.Shared;
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using XLog;

namespace BRITEVEX.Android.Common.Sensors
{
	public class AccelerometerFactory : IAccelerometerFactory
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("AccelerometerFactory");

		private readonly Activity _activity;
		private readonly IThreadEnvironment _mainThreadEnvironment;
		private readonly RootEventAggregator _eventAggregator;

		public AccelerometerFactory(Activity activity, RootEventAggregator eventAggregator, IThreadEnvironment mainThreadEnvironment)
		{
			_activity = activity;
			_mainThreadEnvironment = mainThreadEnvironment;
			_eventAggregator = eventAggregator;
		}

		public Task<IAccelerometer> Create()
		{
			// The cast to IAccelerometer in the try branch gives both branches of the lambda the
			// same return type.
			return new TaskFactory(_mainThreadEnvironment.TaskScheduler).StartNew(() =>
			{
				try
				{
					var sensorManager = (SensorManager)_activity.GetSystemService(Context.SensorService);
					var accelerometer = sensorManager.GetDefaultSensor(SensorType.Accelerometer);
					return (IAccelerometer)new AccelerometerWrapper(sensorManager, accelerometer, _mainThreadEnvironment, _eventAggregator);
				}
				catch (Exception ex)
				{
					Log.Error("Failed to get sensor service, returning stub accelerometer.", ex);
					return new AccelerometerStub();
				}
			});
		}
	}
}
