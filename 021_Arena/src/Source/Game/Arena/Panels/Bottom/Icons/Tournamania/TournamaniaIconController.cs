/*
 * Controls the Tournaments icon in the bottom bar and keeps the reward bundles for the listed
 * tournaments. After the view is created, OnStart subscribes to tournament updates, checks the
 * list the service already holds, and then attaches a new-badge child controller. Each tournament
 * list, at start or from an update, is compared with the last stored list, and only lists with new
 * sub-contest ids lead to a bundle request. The state shared across these calls is the stored
 * list, the response time and the bundle models. Bundles for tournaments that have left the list
 * are dropped, and the icon is switched to its regular look.
 */
using Autofac;
using EventBus;
using EventBus.Extensions;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.Settings.ContentDependencyMechanism;
using SM.Segmentation.API;
using BRITEVEX.Tournamania.API;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Tournamania.API.Contracts;
using BRITEVEX.Tournamania.API.Exceptions;
using BRITEVEX.Tournamania.API.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BRITEVEX.Arena.Panels.Bottom.Icons.Tournamania
{
    public class TournamaniaIconController : BottomIconControllerBase
    {
        private readonly UIFactory _uiFactory;
        private readonly ITournamaniaService _tournamaniaService;
        private readonly IFeatureIconResourceChecker _featureIconResourceChecker;
        private readonly CommandFactory _commandFactory;
        private readonly IGamerSettings _gamerSettings;
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly IControllerFactory _controllerFactory;

        private TournamaniaIconView _iconView;

        /// <summary>
        /// Bundle models for the current tournaments, kept across updates; bundles for tournaments
        /// still listed are reused, not fetched again.
        /// </summary>
        private readonly List<SingleContestBundlesGroupModel> _lastSingleContestBundlesModels = new List<SingleContestBundlesGroupModel>();
        /// <summary>
        /// Starts as an empty array, not null, so on the first check every incoming tournament
        /// counts as new.
        /// </summary>
        private ContestResult[] _lastUpdatedTournamentList = Core.Utils.Array<ContestResult>.Empty;

        private DateTime _lastResponseDateTime = DateTime.MinValue;

        public TournamaniaIconController(
            FeatureIcon featureIcon,
            RenvatraAnalytics analytics,
            UIFactory uiFactory,
            ITournamaniaService tournamaniaService,
            IFeatureIconResourceChecker featureIconResourceChecker,
            CommandFactory commandFactory,
            IGamerSettings gamerSettings,
            IEventBusPublisher eventBusPublisher,
            IControllerFactory controllerFactory) : base(featureIcon,
            analytics)
        {
            _uiFactory = uiFactory;
            _tournamaniaService = tournamaniaService;
            _featureIconResourceChecker = featureIconResourceChecker;
            _commandFactory = commandFactory;
            _gamerSettings = gamerSettings;
            _eventBusPublisher = eventBusPublisher;
            _controllerFactory = controllerFactory;
        }

        protected override void OnInitialize()
        {
            _iconView = _uiFactory.CreateAndInitialize<TournamaniaIconView>();
            // The checker calls back into the view to enable or disable the icon, depending on
            // whether the feature's resources are available.
            _featureIconResourceChecker.Check(FeatureIcon.Tournaments, _iconView.SetEnableState, _iconView.SetDisableState);
        }

        /// <summary>
        /// async void: after the await, the controller may already be stopped, so IsControllerAlive
        /// is checked before the badge controller is added.
        /// </summary>
        protected override async void OnStart()
        {
            _tournamaniaService.TournamentsUpdated += OnTournamentsUpdated;
            _iconView.IconClicked += OnIconClick;

            DispatchFeatureAvailable(this, _iconView);
            await CheckAvailableTournamentsInfo();
            if (IsControllerAlive == false)
            {
                return;
            }

            InitNewBadge();
        }

        private void InitNewBadge()
        {
            var parameters = new NewBadgeIconController.Parameters
            {
                EndTime = _gamerSettings.TournomaniaNewBadgeEndTime,
                NewBadgeView = _iconView,
                Feature = GameFeature.Tournaments
            };

            // The new-badge controller receives this icon's view and the badge end time from the
            // gamer settings, and becomes a child of this controller.
            NewBadgeIconController newBadgeIconController = _controllerFactory.CreateEx<NewBadgeIconController>(parameters, null)
                .Build();

            AddController(newBadgeIconController);
        }

        private async Task CheckAvailableTournamentsInfo()
        {
            // A null here means that the service has no tournament list yet; the icon then waits
            // for the TournamentsUpdated event.
            var tournaments = _tournamaniaService.LastUpdatedTournaments;
            if (tournaments != null)
            {
                await CheckTournamentsInfo(tournaments);
            }
        }

        private async Task CheckTournamentsInfo(ContestsModel tournaments)
        {
            ContestResult[] fullTournamentList = tournaments.Contests;
            DateTime responseDateTime = tournaments.Time;
            var newTournaments = _commandFactory.Get<SelectNewTournamentsCommand>().Execute(fullTournamentList, _lastUpdatedTournamentList);
            // Lists with no new ids, including ones where tournaments were only removed, leave the
            // stored list, the response time and the bundles unchanged.
            if (0 < newTournaments.Length)
            {
                await HandleNewTournamentsInfo(fullTournamentList, newTournaments.ToArray(), responseDateTime);
            }
        }

        private async Task HandleNewTournamentsInfo(ContestResult[] fullTournamentList, ContestResult[] newTournaments, DateTime responseDateTime)
        {
            // The list is stored before the await, so an update that arrives while bundles are
            // loading is compared with this newer list.
            _lastUpdatedTournamentList = fullTournamentList;
            _lastResponseDateTime = responseDateTime;
            ContestsGroupBundlesModel bundlesModels = await _commandFactory.Get<GetTournamentsBundlesCommand>().Execute(newTournaments);
            if (IsControllerAlive == false)
            {
                return;
            }

            // The field is read after the await, so pruning uses the most recently stored list.
            // Example: with stored bundles for ids 5 and 7 and a new list of 7 and 9, the bundle
            // for 5 is removed and the fetched bundle for 9 is added.
            var tournamentsIds = _lastUpdatedTournamentList.Select(tournament => tournament.contestListEntity.subContestId);
            _lastSingleContestBundlesModels.RemoveAll(bundle => tournamentsIds.All(id => id != bundle.ContestInstanceId));
            _lastSingleContestBundlesModels.AddRange(bundlesModels.ContestsBundlesesList);
            UpdateIconByNewInfo();
        }

        private void UpdateIconByNewInfo()
        {
            _iconView.SwitchToRegularIcon();
        }

        /// <summary>
        /// async void event handler: an exception from the bundle request is not returned to the
        /// service that raised the event.
        /// </summary>
        private async void OnTournamentsUpdated(ContestsModel tournaments)
        {
            await CheckTournamentsInfo(tournaments);
        }

        protected override void DoIconAction()
        {
            // The click action only publishes an "OpenTournamania" event on the "SM.Tournamania"
            // channel; opening the screen is left to the subscribers.
            _eventBusPublisher.PublishSimple("SM.Tournamania", "OpenTournamania");
        }

        /// <summary>
        /// Unsubscribing here stops further updates from starting bundle requests, and the alive
        /// checks cover the requests already running.
        /// </summary>
        protected override void OnStop()
        {
            _tournamaniaService.TournamentsUpdated -= OnTournamentsUpdated;
            _iconView.IconClicked -= OnIconClick;
        }

        protected override void OnDispose()
        {
            _iconView?.Dispose();
            _featureIconResourceChecker.Destroy();
        }
    }
}
