/*
 * Registers the ShinyWand module's types into an Autofac ContainerBuilder for a restartable module
 * scope. The API, builder, album, validator and command types use Autofac's default lifetime. The
 * service is shared once per lifetime scope tagged with the given scope name. The remaining types
 * are ExternallyOwned: each resolve gives a new instance that the container will not dispose.
 * Their disposal is left to whoever creates them, such as the popup base disposing its presenter's
 * view container.
 */
using Autofac;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.ShinyWand.Album;
using BRITEVEX.ShinyWand.Api;
using BRITEVEX.ShinyWand.Api.Builder;
using BRITEVEX.ShinyWand.Api.Validator;
using BRITEVEX.ShinyWand.Assets;
using BRITEVEX.ShinyWand.Assets.Cache;
using BRITEVEX.ShinyWand.Command;
using BRITEVEX.ShinyWand.Controller;
using BRITEVEX.ShinyWand.Controller.AlbumFinished;
using BRITEVEX.ShinyWand.Controller.ApplyScreen;
using BRITEVEX.ShinyWand.Controller.ChooseForMe;
using BRITEVEX.ShinyWand.Controller.Error;
using BRITEVEX.ShinyWand.Controller.Expired;
using BRITEVEX.ShinyWand.Controller.Main;
using BRITEVEX.ShinyWand.Controller.Receive;
using BRITEVEX.ShinyWand.Service;
using BRITEVEX.ShinyWand.Tutorial.View;
using BRITEVEX.ShinyWand.View.AlbumFinished;
using BRITEVEX.ShinyWand.View.ApplyScreen;
using BRITEVEX.ShinyWand.View.ApplyScreen.Card;
using BRITEVEX.ShinyWand.View.ApplyScreen.Header;
using BRITEVEX.ShinyWand.View.ApplyScreen.Wand;
using BRITEVEX.ShinyWand.View.ChooseForMe;
using BRITEVEX.ShinyWand.View.ChooseForMe.Card;
using BRITEVEX.ShinyWand.View.ChooseForMe.Card.Calculator;
using BRITEVEX.ShinyWand.View.CompensationPopup;
using BRITEVEX.ShinyWand.View.Error;
using BRITEVEX.ShinyWand.View.Expired;
using BRITEVEX.ShinyWand.View.Indication;
using BRITEVEX.ShinyWand.View.ReceivePopup;

namespace BRITEVEX.ShinyWand.Registration
{
    public class ShinyWandBootstrapper : IRestartableModuleBootstrapper
    {
        /// <summary>
        /// The scope string is the tag that IShinyWandService is bound to; its instance is shared
        /// only within a lifetime scope carrying that tag.
        /// </summary>
        public void Register(string scope, ContainerBuilder builder)
        {
            // Default Autofac registration: a new instance per dependency, resolvable by its own
            // type and disposed with its owning scope if it is disposable.
            builder.RegisterType<ShinyWandApi>();
            builder.RegisterType<ShinyWandBuilder>();
            // Exposed only as IShinyWandDataValidator; As<> replaces the default registration
            // under the concrete type.
            builder.RegisterType<ShinyWandDataValidator>().As<IShinyWandDataValidator>();

            // One instance per matching tagged scope, so the communication controller's
            // UserStateUpdated subscription and other resolvers within that scope share the same
            // UserState. Resolving it outside a scope tagged with this name makes Autofac throw.
            builder.RegisterType<ShinyWandService>().As<IShinyWandService>().InstancePerMatchingLifetimeScope(scope);

            RegisterAlbumDependency(builder);

            // Resolved through ICommandFactory; the root controller executes the initialization
            // command before adding its child controllers.
            builder.RegisterType<ShinyWandInitializationCommand>();
            builder.RegisterType<ShinyWandImagesCacheCommand>();

            // Images provider and caching service are ExternallyOwned, so a scope teardown does
            // not dispose them.
            builder.RegisterType<ShinyWandImagesProvider>().ExternallyOwned();
            builder.RegisterType<ShinyWandAssetsCachingService>().ExternallyOwned();

            // The root controller type is the one ShinyWandFeatureStarter names as its generic
            // argument.
            builder.RegisterType<ShinyWandRootController>().ExternallyOwned();

            // Added as a child by the root controller once initialization completes.
            builder.RegisterType<ShinyWandCommunicationController>().ExternallyOwned();

            // These two are swapped in and out by the root controller on Hub and Game view-context
            // changes.
            builder.RegisterType<ShinyWandLobbyMainController>().ExternallyOwned();
            builder.RegisterType<ShinyWandMachineMainController>().ExternallyOwned();

            builder.RegisterType<ShinyWandReceivedActivationController>().ExternallyOwned();

            builder.RegisterType<ShinyWandReceivedPopupController>().ExternallyOwned();

            builder.RegisterType<ShinyWandReceivedPopupPresenter>().ExternallyOwned();
            builder.RegisterType<ShinyWandReceivedPopup>().ExternallyOwned();

            builder.RegisterType<ShinyWandIndicationPresenter>().ExternallyOwned();

            builder.RegisterType<ShinyWandReceivedCompensationPopupController>().ExternallyOwned();

            builder.RegisterType<ShinyWandCompensationPopupPresenter>().ExternallyOwned();
            builder.RegisterType<ShinyWandCompensationPopup>().ExternallyOwned();

            builder.RegisterType<ShinyWandAlbumFinishedPopupController>().ExternallyOwned();

            builder.RegisterType<ShinyWandAlbumFinishedPopupPresenter>().ExternallyOwned();
            builder.RegisterType<ShinyWandAlbumFinishedPopup>().ExternallyOwned();

            // Run by the communication controller when an OpenShinyWand request arrives.
            builder.RegisterType<ShinyWandApplyScreenController>().ExternallyOwned();

            builder.RegisterType<ShinyWandApplyScreenPresenter>().ExternallyOwned();
            builder.RegisterType<ShinyWandApplyScreenHeaderPresenter>().ExternallyOwned();
            builder.RegisterType<ShinyWandViewPresenter>().ExternallyOwned();
            builder.RegisterType<ShinyWandApplyScreen>().ExternallyOwned();
            builder.RegisterType<ShinyWandApplyCardViewPresenter>().ExternallyOwned();
            builder.RegisterType<ShinyWandApplyCardView>().ExternallyOwned();

            builder.RegisterType<ShinyWandErrorPopupController>().ExternallyOwned();

            // Only the error popup view is registered here, with no presenter of its own.
            builder.RegisterType<ShinyWandErrorPopup>().ExternallyOwned();

            builder.RegisterType<ShinyWandExpiredActivationController>().ExternallyOwned();

            builder.RegisterType<ShinyWandExpiredPopupController>().ExternallyOwned();

            builder.RegisterType<ShinyWandExpiredPopupPresenter>().ExternallyOwned();
            builder.RegisterType<ShinyWandExpiredPopup>().ExternallyOwned();

            builder.RegisterType<ShinyWandChooseForMePopupController>().ExternallyOwned();

            builder.RegisterType<ShinyWandChooseForMePopupPresenter>().ExternallyOwned();
            builder.RegisterType<ShinyWandChooseForMePopup>().ExternallyOwned();
            builder.RegisterType<ShinyWandChooseForMeCardViewPresenter>().ExternallyOwned();
            builder.RegisterType<ShinyWandChooseForMeCardView>().ExternallyOwned();
            builder.RegisterType<ShinyWandCardsPositionsCalculator>().ExternallyOwned();

            // Tutorial views, registered ExternallyOwned like the popups.
            builder.RegisterType<ShinyWandReceivedTutorial>()       .ExternallyOwned();
            builder.RegisterType<ShinyWandHoldToApplyTutorial>()    .ExternallyOwned();
            builder.RegisterType<ShinyWandJustAppliedTutorial>()    .ExternallyOwned();
        }

        /// <summary>
        /// Album types use the default per-dependency lifetime and are resolvable only by their
        /// concrete types.
        /// </summary>
        private void RegisterAlbumDependency(ContainerBuilder builder)
        {
            builder.RegisterType<ShinyWandAlbumDataValidator>();
            builder.RegisterType<ShinyWandAlbumDataBuilder>();
            builder.RegisterType<ShinyWandAlbumService>();
        }
    }
}
