/*
 * Builds a new controller for a bottom-panel feature icon id, using the controller factory the
 * caller passes in and binding the result to the given view context. Each case creates a
 * controller type with CreateEx, sometimes with one constructor argument, then calls WithContext
 * and Build. The Tournaments case and the shared simple controller get the icon id as that
 * argument, and the in-app icon gets the global position. Gifts is the only case that reads the
 * injected feature provider, and it picks between an inbox controller and a gifts controller. Icon
 * ids without a case yield null, so callers must handle a missing controller.
 */
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.Arena.UiConfigurations.Settings;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Factories;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class BottomIconControllersFactory : IBottomIconControllersFactory
    {
        /// <summary>
        /// Read only in the Gifts case, to decide which controller class to build.
        /// </summary>
        private readonly IFeatureProvider _featureProvider;

        public BottomIconControllersFactory(IFeatureProvider featureProvider)
        {
            _featureProvider = featureProvider;
        }

        /// <summary>
        /// The controller factory comes in with each call rather than through the constructor, so
        /// whichever factory the caller holds builds the controller. iconGlobalPosition is used
        /// only by the BottomPanelInApp case and is ignored by every other case.
        /// </summary>
        public BottomIconControllerBase CreateControllerForFeature
        (
            FeatureIcon iconId, 
            IViewContext viewContext,
            IControllerFactory controllerFactory,
            int iconGlobalPosition)
        {
            
            switch (iconId)
            {
                case FeatureIcon.Gifts:
                    // Both features must be enabled to get the inbox controller. For example, if
                    // PlayerProfile is enabled and Inbox is disabled, the condition is false and
                    // the code falls through to GiftsIconController.
                    if (_featureProvider.IsFeatureIdEnabled(GameFeatureString.PlayerProfile) 
                        && _featureProvider.IsFeatureIdEnabled(GameFeatureString.Inbox))
                    {
                        return controllerFactory.CreateEx<InboxIconController>().WithContext(viewContext).Build();
                    }

                    return controllerFactory.CreateEx<GiftsIconController>().WithContext(viewContext).Build();
                case FeatureIcon.SlotoClub:
                    return controllerFactory.CreateEx<SlotoClubIconController>().WithContext(viewContext).Build();
                case FeatureIcon.Clans:
                    return controllerFactory.CreateEx<ClansIconController>().WithContext(viewContext).Build();
                case FeatureIcon.Adventures:
                    return controllerFactory.CreateEx<AdventuresIconController>().WithContext(viewContext).Build();
                case FeatureIcon.SlotoCards:
                    return controllerFactory.CreateEx<SlotoCardsIconController>().WithContext(viewContext).Build();
                case FeatureIcon.SlotoCardsBingo:
                    return controllerFactory.CreateEx<SlotoCardsBingo.SlotoCardsBingoIconController>()
                        .WithContext(viewContext).Build();
                case FeatureIcon.Go4It:
                    return controllerFactory.CreateEx<Go4It.Go4ItIconController>()
                        .WithContext(viewContext).Build();
                case FeatureIcon.Tournaments:
                    // Unlike most cases, the icon id goes to the controller as a typed constructor
                    // argument.
                    return controllerFactory
                        .CreateEx<Tournamania.TournamaniaIconController, FeatureIcon>(iconId)
                        .WithContext(viewContext).Build();
                case FeatureIcon.BlastGame:
                    return controllerFactory.CreateEx<BlastGameIconController>()
                        .WithContext(viewContext).Build();
                case FeatureIcon.DoorsGame:
                    return controllerFactory.CreateEx<DoorsGameIconController>()
                        .WithContext(viewContext).Build();
                // These three icons share one controller class. The icon id passed to CreateEx
                // tells each instance which feature it stands for.
                case FeatureIcon.Boosters:
                case FeatureIcon.Classics:
                case FeatureIcon.Scoreboard:
                     return controllerFactory
                         .CreateEx<SimpleFeatureIconController, FeatureIcon>(iconId).WithContext(viewContext).Build();
                case FeatureIcon.BottomPanelInApp:
                    // The icon's global position in the panel goes to the in-app controller as its
                    // int constructor argument.
                    return controllerFactory.CreateEx<BottomPanelInAppIconController, int>(iconGlobalPosition).WithContext(viewContext).Build();
                case FeatureIcon.TelraniaRewards:
                    return controllerFactory.CreateEx<TelraniaRewardsIconController>()
                        .WithContext(viewContext).Build();
                case FeatureIcon.SnakesAndLadders:
                    return controllerFactory.CreateEx<SnakeAndLaddersIconController>()
                        .WithContext(viewContext).Build();
                case FeatureIcon.Auctions:
                    return controllerFactory.CreateEx<AuctionsIconController>()
                        .WithContext(viewContext).Build();
                case FeatureIcon.Dashes:
                    return controllerFactory.CreateEx<DashesLobbyIconController>()
                        .WithContext(viewContext).Build();
                case FeatureIcon.HiddenObject:
                    return controllerFactory.CreateEx<HiddenObjectIconController>()
                        .WithContext(viewContext).Build();
                case FeatureIcon.PlayerProfile:
                    return controllerFactory.CreateEx<PlayerProfileIconController>()
                        .WithContext(viewContext).Build();
                case FeatureIcon.Stash:
                    return controllerFactory.CreateEx<StashIconController>()
                        .WithContext(viewContext).Build();
                case FeatureIcon.NewsFeed:
                    return controllerFactory.CreateEx<NewsFeedIconController>()
                        .WithContext(viewContext).Build();
                case FeatureIcon.LevelMap:
                    return controllerFactory.CreateEx<LevelMapIconController>()
                        .WithContext(viewContext).Build();
                case FeatureIcon.Saga:
                    return controllerFactory.CreateEx<SagaIconController>()
                        .WithContext(viewContext).Build();
                // Any icon id not listed above returns null, and that includes enum members that
                // have no case here.
                default:
                    return null;
            }
        }
    }
}
