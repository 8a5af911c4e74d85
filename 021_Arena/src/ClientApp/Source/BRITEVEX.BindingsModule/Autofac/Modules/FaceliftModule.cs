using Autofac;
using EventBus.Autofac;
using EventBus.Extensions;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Arena.Arena.Commands;
using BRITEVEX.Arena.Arena.Arena.DeleteGame;
using BRITEVEX.Arena.Arena.ModelBuilder;
using BRITEVEX.Arena.Arena.SideMenu;
using BRITEVEX.Arena.Panels;
using BRITEVEX.Arena.Panels.Bonus;
using BRITEVEX.Arena.Panels.ComponentManager;
using BRITEVEX.Arena.Panels.Repository;
using BRITEVEX.Arena.Panels.TopPanelParts;
using BRITEVEX.Arena.Panels.TopPanelParts.Experience;
using BRITEVEX.Arena.Panels.Tooltips;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.BindingsModule.Autofac;
using BRITEVEX.Contracts.Arena;
using SM.Segmentation.API;
using BRITEVEX.Shared.Favorites.Commands;
using BRITEVEX.Shared.InApp.Commands;
using BRITEVEX.Shared.InApp.Views.ArenaBanner;
using BRITEVEX.Shared.Machines.Views.GameIcon;
using BRITEVEX.Arena.Arena.Favorites.Commands;
using BRITEVEX.Arena.Arena.Favorites.Controllers;
using BRITEVEX.Arena.Arena.Favorites.UI.Factory;
using BRITEVEX.Shared.Favorites.API;
using BRITEVEX.Shared.Favorites.Service;
using BRITEVEX.Arena.Load.Extenders;
using BRITEVEX.Arena.Arena.Features;
using BRITEVEX.Arena.Arena.Features.Events;
using BRITEVEX.Arena.Panels.Bottom;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.Arena.Arena.Banner.View;
using BannerExpirationTimerView = BRITEVEX.Arena.Arena.Banner.View.BannerTimerViewObjects;

namespace BRITEVEX.Arena.CompositionModules
{
    public class FaceliftModule : IModuleBootstrapper
    {
        public virtual void Register(ContainerBuilder builder)
        {
            builder.RegisterType<FaceliftTopPanelController>().ExternallyOwned();
            builder.RegisterType<FaceliftTopPanelComponentManager>();
            builder.RegisterType<FaceliftTopPanelIndicationsMap>().AsSelf().As<IFaceliftTopPanelIndicationsMap>().SingleInstance();
            builder.RegisterType<FaceliftMachineTopPanelController>().ExternallyOwned();
            builder.RegisterType<TopPanelBalanceController>().ExternallyOwned();
            builder.RegisterType<TopPanelExperienceController>().ExternallyOwned();
            builder.RegisterType<TopPanelIdentityController>().ExternallyOwned();
            builder.RegisterType<TopPanelProfileController>().ExternallyOwned();
            builder.RegisterType<TopPanelLoginController>().ExternallyOwned();
            builder.RegisterType<TopPanelTooltipsController>().ExternallyOwned();
            builder.RegisterType<TopPanelXpIndicationTooltipsController>().ExternallyOwned();
            builder.RegisterType<TopPanelPiggyTooltipsController>().ExternallyOwned();
            builder.RegisterType<TopPanelStarter>().As<BRITEVEX.Orchestrator.Registration.IModuleStartable>().ExternallyOwned();

            builder.RegisterType<ArenaGamesController>().ExternallyOwned();
            builder.RegisterType<FaceliftBonusBoostersController>().ExternallyOwned();
            builder.RegisterType<FaceliftBottomPanelController>().ExternallyOwned();
            builder.RegisterType<TrsPromotionsInBottomPanelController>().ExternallyOwned();
            builder.RegisterType<ArenaSideMenuController>().ExternallyOwned();
            builder.RegisterType<SideMenuButtonsFactory>().As<ISideMenuButtonsFactory>();
            builder.RegisterType<SideMenuPresenter>();
            builder.RegisterType<FeatureIconEventAggregator>().SingleInstance();
            builder.RegisterType<FeatureIconEventHandlerController>().ExternallyOwned();
            builder.RegisterType<FeatureIconResourceChecker>().As<IFeatureIconResourceChecker>();

            builder.RegisterType<ArenaModelBuilder>();
            builder.RegisterType<OneRoomArenaModelBuilder>();
            builder.RegisterType<OneRoomSlotoClubArenaModelBuilder>();
            builder.RegisterType<ArenaModelBuilderFactory>().As<IArenaModelBuilderFactory>();
            builder.RegisterType<ArenaGameOptionsController>().ExternallyOwned();
            builder.RegisterType<AutoLoadingFirstGameResourcesCommand>();
            
            builder.RegisterType<BannerExpirationTimerPresenter>().ExternallyOwned();
            builder.RegisterType<BannerExpirationTimerView>().ExternallyOwned();

            builder.RegisterType<ArenaControllerFactory>().As<IArenaControllerFactory>();

            this.RegisterCommands(builder);
        }
        
        protected virtual void RegisterCommands(ContainerBuilder builder)
        {
#if !STATIC_ANALYSIS
            builder.RegisterBasedOnFeature<IGameLongTapActionCommand, OpenGameOptionsPopupCommand, DeleteGameResourcesWithConfirmationPopupCommand>(GameFeature.DeletionWithConfirmation);
#endif
            builder.RegisterType<BackToLobbySuccessCommand>();
        }
    }
}
