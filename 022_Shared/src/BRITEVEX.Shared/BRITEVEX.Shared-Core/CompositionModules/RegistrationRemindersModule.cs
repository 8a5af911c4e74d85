/*
 * Registers the registration reminder types with Autofac. The API, settings, rule and service live
 * once per lifetime scope tagged "Authenticated", so resolving them outside such a scope fails.
 * The popup controllers and the command are built anew on every resolve.
 */
using Autofac;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.API;
using BRITEVEX.Shared.RegistrationReminders.Views;

namespace BRITEVEX.Shared.CompositionModules
{
    public class RegistrationRemindersModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<RegistrationReminderApi>().InstancePerMatchingLifetimeScope("Authenticated").PropertiesAutowired();
            // The generic controller is registered once for each popup type, and the container
            // does not dispose these instances.
            builder.RegisterType<RegistrationInfoPopupController<RegistrationInfoWithDevicesPopup>>().ExternallyOwned();
            builder.RegisterType<RegistrationInfoPopupController<RegistrationInfoForSharingPopup>>().ExternallyOwned();
            builder.RegisterType<RegistrationInfoPopupController<RegistrationInfoForReminderPopup>>().ExternallyOwned(); builder.RegisterType<RegistrationInfoPopupController<StandalonePopup>>().ExternallyOwned();
            builder.RegisterType<RegistrationReminderSettings>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<RegistrationReminderRule>().InstancePerMatchingLifetimeScope("Authenticated");
            // Resolving either the class or the interface within one scope returns the same
            // instance.
            builder.RegisterType<RegistrationReminderService>().AsSelf().As<IRegistrationReminderService>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<RegistrationReminderCommand>();
        }
    }
}
