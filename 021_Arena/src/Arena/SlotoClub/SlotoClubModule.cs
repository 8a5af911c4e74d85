/*
 * Registers the services, API, models, commands, presenters and controllers behind the SlotoClub
 * panels and arena window. Data, messages, API, model builders and settings are shared once per
 * "Authenticated" scope, so every controller in a session sees the same state. Controllers are
 * externally owned and must be disposed by whoever resolves them. Commands and presenters have no
 * lifetime set, so each resolve builds a new one.
 */
using Autofac;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.Arena.Panels.Bottom.SlotoClub;
using BRITEVEX.Arena.Panels.TopPanelParts.SlotoClub;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.SlotoClub.ClubArena;
using BRITEVEX.Shared.SlotoClub.Command;
using BRITEVEX.Shared.SlotoClub.Model;
using BRITEVEX.Shared.SlotoClub.Service;
using BRITEVEX.Arena.Arena.ModelBuilder;
using BRITEVEX.Shared.SlotoClub;
using BRITEVEX.Arena.Arena.LinkedJackpot;

namespace BRITEVEX.Arena.CompositionModules
{
    public class SlotoClubModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            //Slotoclub Balance Service
            builder.RegisterType<SlotoClubDataService>()
                .As<ISlotoClubDataService>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            // Scoped like the data service, so balance and message controllers in one session read
            // from the same service instances.
            builder.RegisterType<SlotoClubMessagesService>()
                .As<ISlotoClubMessagesService>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            
            //Slotoclub API
            builder.RegisterType<SlotoClubApi>()
                .As<ISlotoClubApi>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            
            //Slotoclub Model
            builder.RegisterType<SlotoClubModelBuilder>().InstancePerMatchingLifetimeScope("Authenticated");
            // Resolving either builder outside an "Authenticated" scope throws, because no
            // matching tagged scope exists.
            builder.RegisterType<SlotoClubArenaBuilder>().InstancePerMatchingLifetimeScope("Authenticated");
            
            //Panel Balance
            builder.RegisterType<SlotoClubBalanceController>().ExternallyOwned();
            builder.RegisterType<SlotoClubMessagesController>().ExternallyOwned();
            // Kept per scope so settings changed during a session are seen by every SlotoClub
            // consumer in it.
            builder.RegisterType<SlotoClubSettings>().InstancePerMatchingLifetimeScope("Authenticated");
            
            //Panel Banner
            builder.RegisterType<SlotoClubController>().ExternallyOwned();
            // With no lifetime given, each resolve returns a new command, so a command holds no
            // state between runs.
            builder.RegisterType<ShowSlotoClubPassStatusPopupCommand>();
            builder.RegisterType<ShowSlotoClubTutorialVideoCommand>();
            builder.RegisterType<SlotoClubTimerPresenter>();

            // Like the timer presenter above, both background presenters are created anew for each
            // panel that asks.
            builder.RegisterType<SlotoClubBottomPanelBackgroundPresenter>();
            builder.RegisterType<SlotoClubTopPanelBackgroundPresenter>();

            builder.RegisterType<UpdateSlotoClubExchangeRateDataCommand>();
            builder.RegisterType<OpenSlotoClubArenaCommand>();
            builder.RegisterType<InitSlotoClubModelRepositoryCommand>();

            //Slotoclub Arena Window
            builder.RegisterType<SlotoClubArenaController>().ExternallyOwned();
            builder.RegisterType<SlotoClubIconController>().ExternallyOwned();
            builder.RegisterType<SlotoClubBenefitsPageController>().ExternallyOwned();
            builder.RegisterType<SlotoClubEarnPointsPageController>().ExternallyOwned();
            builder.RegisterType<SlotoClubRulesPageController>().ExternallyOwned();
            // Unlike SlotoClubArenaBuilder, this model builder is not scoped, so each controller
            // that takes it gets its own instance.
            builder.RegisterType<SlotoClubArenaModelBuilder>();
            builder.RegisterType<SlotoClubArenaTutorialController>().ExternallyOwned();
            
            //Linked SCs
            builder.RegisterType<SlotoClubLinkedJackpotController>().ExternallyOwned();
        }
    }
}
