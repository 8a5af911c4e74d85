/*
 * Registers the cheat feature with Autofac. The starter is one shared IFeatureModuleStartable.
 * Both controllers are registered as their own types and marked externally owned, so the container
 * does not dispose them.
 */
using Autofac;

namespace BRITEVEX.Cheat.Registration
{
    using Controller;
    using Orchestrator;
    using Orchestrator.Registration;
    using AutofacExtensions;

    public class CheatModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder
                .RegisterType<CheatModuleStarter>()
                .As<IFeatureModuleStartable>()
                .SingleInstance();

            builder.RegisterType<CheatController>()
                .ExternallyOwned();

            builder.RegisterType<CheatPanelActivationController>()
                .ExternallyOwned();
        }
    }
}
