/*
 * Registers the bottom panel's icon controllers and the two factories that supply icon
 * controllers. Every controller is ExternallyOwned and built fresh on each resolve, so the code
 * that obtains one must also dispose it. The factories are bound only to their interfaces, so
 * consumers reach them only through IBottomIconControllersFactory and
 * IBottomLockIconControllersFactory.
 */
using Autofac;
using BRITEVEX.Arena.Panels.Bottom;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.Arena.CompositionModules
{
    public class BottomPanelIconsModule : IModuleBootstrapper
    {
        /// <summary>
        /// Register is virtual, so a derived module can override it to change or add bottom-panel
        /// registrations, calling the base method to keep these.
        /// </summary>
        public virtual void Register(ContainerBuilder builder)
        {
            builder.RegisterType<BottomPanelIconsController>().ExternallyOwned();
            builder.RegisterType<SimpleFeatureIconController>().ExternallyOwned();
            builder.RegisterType<AdventuresIconController>().ExternallyOwned();
            builder.RegisterType<SagaIconController>().ExternallyOwned();
            builder.RegisterType<BlastGameIconController>().ExternallyOwned();
            builder.RegisterType<SnakeAndLaddersIconController>().ExternallyOwned();
            builder.RegisterType<AuctionsIconController>().ExternallyOwned();
            builder.RegisterType<DoorsGameIconController>().ExternallyOwned();
            builder.RegisterType<BottomPanelInAppIconController>().ExternallyOwned();
            builder.RegisterType<TelraniaRewardsIconController>().ExternallyOwned();
            builder.RegisterType<LevelMapIconController>().ExternallyOwned();
            builder.RegisterType<BottomSideController>().ExternallyOwned();
            builder.RegisterType<BottomIconControllersFactory>().As<IBottomIconControllersFactory>();
            builder.RegisterType<BottomLockIconControllersFactory>().As<IBottomLockIconControllersFactory>();
        }
    }
}
