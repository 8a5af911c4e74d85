/*
 * Autofac module that binds the level-up commands to their interfaces and registers the view
 * types.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.LevelUp.API.Command;
using BRITEVEX.LevelUp.Command;
using BRITEVEX.LevelUp.View;

namespace BRITEVEX.LevelUp.Registration
{
    public class LevelUpModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<ShowLevelUpNotificationCommand>().As<IShowLevelUpNotificationCommand>();
            builder.RegisterType<ShowPaymentPageUpdatedPopupCommand>().As<IShowPaymentPageUpdatedPopupCommand>();
            RegisterViews(builder);
        }

        /// <summary>
        /// Views are registered ExternallyOwned, so Autofac does not dispose them; whoever creates
        /// a view is responsible for disposing it.
        /// </summary>
        private void RegisterViews(ContainerBuilder builder)
        {
            builder.RegisterType<ExtendedLevelUpNotificationView>().ExternallyOwned();
            builder.RegisterType<LevelUpCoins>().ExternallyOwned();
            builder.RegisterType<LevelUpNotification>().ExternallyOwned();
            builder.RegisterType<PaymentPageUpdatedPopup>().ExternallyOwned();
        }
    }
}
