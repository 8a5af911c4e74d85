/*
 * Registers the shared game-icon, feature-config and analytics types with Autofac.
 */
using Autofac;
using EventBus.Extensions.Commands;
using SYDENOR.Common.UI.ModelView;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Shared.Analytics.Commands;
using BRITEVEX.Shared.Machines.Logic.GameIcon;
using BRITEVEX.Shared.Machines.Views.GameIcon;

namespace BRITEVEX.Shared.Registration
{
	public class SharedModule : IModuleBootstrapper
	{
		public virtual void Register(ContainerBuilder builder)
		{
			// One binding instance serves both interfaces. It is ExternallyOwned, so the container
			// does not dispose it.
			builder.RegisterType<GameIconBinding>()
				.As<IGameIconBindingPrecached>()
				.As<IGameIconBinding>()
				.ExternallyOwned();

			builder.RegisterType<GameIconViewFactory>()
				.As<IGameIconViewFactory>()
				.InstancePerLifetimeScope();

			builder.RegisterType<FeaturesFromDynamicConfigProvider>()
				.As<IFeaturesFromDynamicConfigProvider>()
				.InstancePerLifetimeScope();

			// No lifetime is set, so each resolve gets a new command instance, while the binder is
			// one shared instance.
			builder.RegisterType<TrackInstallationEventBusCommand>()
				.AsSelf()
				.As<IEventBusCommand>();

			builder.RegisterType<AnalyticsCommandBinder>()
				.AsSelf()
				.As<IEventBusCommandsBinder>()
				.SingleInstance();
		}
	}
}
