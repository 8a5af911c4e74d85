/*
 * Registers the VIP box chat components with Autofac. The notifier, API wrapper, raw API, chat
 * service and box service each get one shared instance per lifetime scope tagged "Authenticated".
 * The controller gets a new instance per resolve and is marked externally owned, so the container
 * never disposes it.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using VipChat.Service;
using VipChat.Service.Api;

namespace BRITEVEX.Shared.VipBox
{
    public class VipBoxModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<VipBoxRealtimeNotifier>()
                .As<IVipChatRealtimeNotifier>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<VipChatApiWrapper>()
                .As<IVipChatApi>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            // Registered only as itself, so IVipChatApi resolves to the wrapper, and the wrapper
            // receives this concrete type.
            builder.RegisterType<VipChatApi>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<VipChatService>()
                .As<IVipChatService>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            
            builder.RegisterType<VipBoxService>()
                .As<IVipBoxService>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<VipBoxController>()
                .ExternallyOwned();
        }
    }
}
