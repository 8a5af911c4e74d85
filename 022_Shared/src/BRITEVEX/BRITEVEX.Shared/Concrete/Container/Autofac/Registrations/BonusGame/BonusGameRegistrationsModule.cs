/*
 * Registers both bonus game API clients with Autofac, one instance per lifetime scope tagged
 * "Authenticated".
 */
using Autofac;
using BonusGame.Api.Service.V1;
using BonusGame.Api.Service.V2;
using BRITEVEX.AutofacExtensions;

namespace BonusGame.Api.Registration
{
	public class BonusGameApiModule : IModuleBootstrapper
	{
		public void Register(ContainerBuilder builder)
		{
			// A single registration serves both interfaces, so within one scope they resolve to
			// the same V1 instance.
			builder.RegisterType<BonusGameServiceV1Api>().As<IBonusGameServiceV1Api, IBonusGameServiceInfoApi>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<BonusGameServiceV2Api>().As<IBonusGameServiceV2Api>().InstancePerMatchingLifetimeScope("Authenticated");
		}
	}
}
