/*
 * Autofac module registering Android platform services. These are the main activity under several
 * interfaces, the user agent, notifications, connectivity and proxy selection, the accelerometer,
 * vibration, the browser and the text communicator.
 */
using Android.App;
using Android.Content;
using Autofac;
using InAppPurchases.Android.Common;
using Evtero;
using SYDENOR.Common.Device;
using SYDENOR.Common.Env;
using SYDENOR.Common.Network;
using SYDENOR.Common.Sensors;
using SYDENOR.Common.Shared;
using SYDENOR.Common.Utils;
using BRITEVEX.Android.Common.Notifications;
using BRITEVEX.Android.Common.Sensors;
using BRITEVEX.Shared.Notifications;
using System.Net.Http;
using Context = Android.Content.Context;

namespace BRITEVEX.Android.Common.CompositionModules
{
	public class AndroidBasicModule : Module
	{
		private readonly MainActivity _activity;
		private readonly Game _game;

		public AndroidBasicModule(MainActivity activity, Game game)
		{
			_activity = activity;
			_game = game;
		}

		protected override void Load(ContainerBuilder builder)
		{
			builder.RegisterInstance(_activity.EventAggregator);

			builder.RegisterType<AesHelper>().As<IAesHelper>();

			// ExternallyOwned keeps the container from disposing the activity, whose lifetime
			// Android controls.
			builder.Register(_ => _activity)
				.As<IActivity>()
				.As<Facebook.Android.IActivityLifecycle>()
				.As<Activity>()
				.As<Context>()
				.ExternallyOwned();

			// Built with the game thread's task scheduler; one instance is shared.
			builder.Register(c => new UserAgentProvider(_activity, _game.Platform.GameThreadEnvironment.TaskScheduler)).AsSelf().As<SYDENOR.Common.Env.IUserAgentProvider>()
				.SingleInstance();

			builder.RegisterType<AndroidNotificationProcessor>().As<INotificationProcessor>().SingleInstance();
			builder.RegisterType<AndroidConnectionManager>().As<INetworkConnectionManager>().SingleInstance();
			// One shared instance, so every caller sees the same proxy choice. Autofac resolves
			// its constructor from the connection manager and Context registrations above.
			builder.RegisterType<AndroidProxyConfigurator>().As<IProxyConfigurator>().SingleInstance();

			builder.RegisterType<AccelerometerFactory>().As<IAccelerometerFactory>().SingleInstance();

			// A new instance is created on every resolve.
			builder.RegisterType<AndroidVibrationService>().As<IVibrationService>().InstancePerDependency();

			builder.RegisterType<AndroidBrowser>().As<IBrowser>();
			// Wraps the communicator in a decorator bound to the game thread scheduler. This is
			// not a single instance, so each resolve builds a new pair.
			builder.Register(ctx => new ITextCommunicatorActiveObjectDecorator(
				new AndroidTextCommunicator(ctx.Resolve<Activity>()),
				_game.Platform.GameThreadEnvironment.TaskScheduler
			)).As<ITextCommunicator>();
		}
	}
}
