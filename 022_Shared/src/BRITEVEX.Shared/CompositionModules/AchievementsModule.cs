/*
 * Autofac module registering AchievementsApi as IAchievementsApi, one instance per lifetime scope
 * tagged "Authenticated".
 */
using Autofac;
using BRITEVEX.Shared.API;

namespace BRITEVEX.Shared.CompositionModules
{
	public class AchievementsModule : Module
	{
		protected override void Load( ContainerBuilder builder )
		{
			builder.RegisterType<AchievementsApi>()
				.As<IAchievementsApi>()
				.InstancePerMatchingLifetimeScope( "Authenticated" );
		}
	}
}
