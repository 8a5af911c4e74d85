/*
 * Registers the feature starter as a module startable, plus the root controller type. Both are
 * externally owned, so the Autofac container does not dispose them; TriviaTeaserFeatureStarter
 * removes the controller itself.
 */
using Autofac;
using BRITEVEX.Orchestrator.Registration;

namespace BRITEVEX.Arena.TriviaTeaser
{
    public class TriviaTeaserModule : Module
    {
        //-------------------------------------------------------------
        // Methods (Protected)
        //-------------------------------------------------------------
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<TriviaTeaserFeatureStarter>()
                   .As<IModuleStartable>()
                   .ExternallyOwned();

            builder.RegisterType<TriviaTeaserRootController>()
                   .ExternallyOwned();
        }
    }
}
