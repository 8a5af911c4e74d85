/*
 * Registers local notification scheduling, notification permission settings and trigger, the menu
 * indicator and the push-with-coupon flow. The stand-mode flag given to the constructor is the
 * module's only state, and it is forwarded into AllowNotificationsSettings.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.Notifications.Controller;

namespace BRITEVEX.Arena.CompositionModules
{
    public class NotificationModule : IModuleBootstrapper
    {
        private bool _standMode;

        public NotificationModule(bool standMode)
        {
            _standMode = standMode;
        }

        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<LocalNotificationsSettings>();
			// SingleInstance combined with both As and AsSelf makes the IStartable entry and the
			// concrete type yield one shared scheduler.
			builder.RegisterType<LocalNotificationsScheduler>().As<IStartable>().AsSelf().SingleInstance();
			// The value is matched by constructor parameter name, so the settings class must keep
			// a parameter called offLine.
			builder.RegisterType<AllowNotificationsSettings>().SingleInstance().WithParameter("offLine", _standMode);
		    // One trigger per lifetime scope, whatever that scope's tag.
		    builder.RegisterType<AllowNotificationsTrigger>().As<IAllowNotificationsTrigger>().InstancePerLifetimeScope();
            builder.RegisterType<MenuIndicatorController>().ExternallyOwned();
            builder.RegisterType<PushWithCouponStarter>().As<IModuleStartable>().ExternallyOwned();
            builder.RegisterType<PushWithCouponController>().ExternallyOwned();
        }
    }
}
