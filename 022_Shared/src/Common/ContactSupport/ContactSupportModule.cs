/*
 * Registers contact support with Autofac. The popup command and the bus command get a new instance
 * per resolve, while the binder that routes bus events to the bus command is a singleton.
 */
using BRITEVEX.AutofacExtensions;
using Autofac;
using EventBus.Extensions.Commands;
using BRITEVEX.CommonViews.Contracts.Command;

namespace BRITEVEX.Shared.ContactSupport
{
    public class ContactSupportModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<ContactSupportCommand>().As<IContactSupportCommand>().AsSelf();
            builder.RegisterType<ContactSupportBusCommand>().As<IEventBusCommand>().AsSelf();
            builder.RegisterType<ContactSupportCommandBinder>().As<IEventBusCommandsBinder>().SingleInstance();
        }
    }
}
