/*
 * Adds concrete platform service implementations to the Autofac container, on top of the base
 * Android bootstrapper's registrations. The constructor keeps the activity so that the Galmeria
 * factory can pass it, along with its event aggregator, to that service. Most registrations are
 * singletons. The marketplace, platform options and AdWords settings registrations give a new
 * object on each resolve.
 */
using Autofac;
using DynamicConfig;
using SYDENOR.Common.Env;
using BRITEVEX.Android.Galmeria;
using BRITEVEX.Android.BootstrapperModules;
using BRITEVEX.Android.Common;
using BRITEVEX.Android.Common.Google;
using BRITEVEX.Arena;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.AdWords;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.CompositionModules;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Notifications;
using System.Threading.Tasks;

namespace BRITEVEX.Android
{
	public class GoogleBootstrapper : AndroidBootstrapperBase
	{
		private readonly GoogleMainActivity _activity;
		public GoogleBootstrapper(GoogleMainActivity activity)
			: base(activity)
		{
			_activity = activity;
		}



		protected override async Task RegisterGlobalServices(ContainerBuilder builder)
		{
			// Base registrations run first, so any service registered again below wins, because
			// Autofac resolves the last registration by default.
			await base.RegisterGlobalServices(builder);

			builder.RegisterType<AndroidIdService>().As<IIdService>().SingleInstance();
			// One shared instance answers both AndroidDeviceInfo and IDeviceInfo.
			builder.RegisterType<GoogleDeviceInfo>().As<AndroidDeviceInfo>().As<IDeviceInfo>().SingleInstance();
			builder.RegisterType<GoogleApplicationMarketplace>().As<IApplicationMarketplace>();
			builder.RegisterType<GoogleRenvatraPlatformOptions>().As<IRenvatraPlatformOptions>();
			builder.RegisterType<GooglePlatformEventStreaming>().As<IPlatformEventStreaming>().SingleInstance();
			builder.RegisterBasedOnCondition<IAdx, GoogleAdx, AdxStub>(ctx => ctx.Resolve<IDynamicConfig>().Get<bool>("adx:enabled")).SingleInstance();
			builder.RegisterType<GalmeriaSettings>().SingleInstance();
			// The lambda runs on first resolve, reading the captured activity and the static
			// Game.EventAggregator at that moment.
			builder.Register(c => new AndroidGalmeriaService(_activity, c.Resolve<GalmeriaSettings>(), _activity.EventAggregator, Game.EventAggregator, c.Resolve<IGooglePlayServices>())).As<IGalmeriaService>().SingleInstance();
			builder.RegisterType<GoogleAdWords>().As<IAdWords>().SingleInstance();
			builder.RegisterType<GoogleAdWordsSettings>();
			builder.RegisterType<GooglePlayServicesProxy>().As<IGooglePlayServices>().SingleInstance();
			builder.RegisterModule(new GooglePaymentsModule());
		}
	}
}
