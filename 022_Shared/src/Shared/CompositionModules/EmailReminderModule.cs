/*
 * Registers the email reminder types. The settings get one instance per Authenticated lifetime
 * scope, the service gets a new instance on each resolve, and the container never disposes the
 * popup controller.
 */
using Autofac;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.EmailReminder;

namespace BRITEVEX.Shared.CompositionModules
{
    public class EmailReminderModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<EmailReminderSettings>()
                .InstancePerMatchingLifetimeScope(Lifetimes.Authenticated);

            builder.RegisterType<EmailReminderService>();

            builder.RegisterType<EmailReminderPopupController>()
                .ExternallyOwned();
        }
    }
}
