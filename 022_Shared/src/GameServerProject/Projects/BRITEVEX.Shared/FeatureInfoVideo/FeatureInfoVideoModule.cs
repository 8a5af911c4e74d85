/*
 * Registers the feature-info popup factory, its event-bus command binder, and the show-video and
 * show-image commands with Autofac, exposing both commands under IEventBusCommand.
 */
using Autofac;
using EventBus.Extensions.Commands;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.FeatureInfoVideo.Commands;

namespace BRITEVEX.Shared.FeatureInfoVideo
{
    public class FeatureInfoVideoModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<FeatureInfoPopupFactory>();
            // SingleInstance keeps one binder for the container's lifetime; the other
            // registrations resolve a new instance each time.
            builder.RegisterType<FeatureInfoCommandBinder>().AsSelf().As<IEventBusCommandsBinder>().SingleInstance();
            builder.RegisterType<ShowFeatureInfoVideoCommand>().AsSelf().As<IEventBusCommand>();
            builder.RegisterType<ShowFeatureInfoImageCommand>().AsSelf().As<IEventBusCommand>();
        }
    }
}
