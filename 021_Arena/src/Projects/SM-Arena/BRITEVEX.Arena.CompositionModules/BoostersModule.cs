/*
 * Autofac module that registers the boosters API, the boosters service, the tutorial service (also
 * as IBoostersTutorialService) and the boosters settings, sharing the last three within the
 * lifetime scope tagged "Authenticated".
 */
using Autofac;
using BRITEVEX.Arena.Boosters;
using BRITEVEX.Shared.API.Boosters;
using BRITEVEX.Shared.Boosters;

namespace BRITEVEX.Arena.CompositionModules
{
    public class BoostersModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            Register(builder);
        }

        /// <summary>
        /// Public and virtual, so a derived module can override which registrations are made; Load
        /// always calls it.
        /// </summary>
        public virtual void Register(ContainerBuilder builder)
        {
            builder.RegisterType<BoostersApi>();
            builder.RegisterType<BoostersService>().AsSelf().SingleInstance().InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<BoostersTutorialService>().AsSelf().As<IBoostersTutorialService>().SingleInstance().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<BoostersSettings>().AsSelf().SingleInstance().InstancePerMatchingLifetimeScope("Authenticated");
        }
    }
}
