/*
 * Decides what happens when a game icon is tapped: refuse quietly, explain with a tooltip or
 * popup, offer a paid unlock, ask for a Facebook connection, manage the game's download, or start
 * the game. OnStart checks the game model's flags in a fixed order, and the first case that
 * matches decides the outcome. Games that may be opened pass through CheckFacebookUnlockFlow into
 * LaunchGameFlow, where the remote resource status picks between starting, showing download
 * progress, prompting to download or update, and queuing a download. The caller must set Game, and
 * for launch context LaunchSource and its id, before start, because OnStart reads Game.GameModel
 * at once.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Evtero;
using RemoteResources;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Network;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Assets;

using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.Machines.Cleaner;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Machines.Views;
using BRITEVEX.Shared.Navigation.Events;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Tournamania;
using BRITEVEX.Shared.Resources;


using EventStreaming;
using SYDENOR.Common.Env;
using BRITEVEX.Shared.Remote;
using BRITEVEX.Games.API.Model;
using GameIconViewModel = BRITEVEX.Shared.Common.Model.GameIconViewModel;

namespace BRITEVEX.Shared.Navigation.Controller
{
    public class GameLaunchController : UIControllerWithResultBase, ICommandFactoryAware
    {
        private readonly RenvatraAnalytics _analytics;
        private readonly GamerSettings _gamerSettings;
        /// <summary>
        /// Tracks each game's bundle by GameId: it reports download status and accepts download,
        /// prioritize, update and newly-unlocked requests.
        /// </summary>
        private readonly IRemoteResourceManager<int, RemoteResource> _remoteResourceManager;
        /// <summary>
        /// Gives per-game download progress, which ShowItsOnTheWay scales into a percentage.
        /// </summary>
        private readonly ProgressReporter<int> _progressReporter;
        private readonly INetworkConnectionManager _netwrokConnectionManager;
        private readonly GameSession _gameSession;
        private readonly LoyaltyService _loyaltyService;
        private readonly ITournamaniaService _tournamaniaService;
        /// <summary>
        /// Passed to CreateAndAddController so the purchase and social-login child controllers can
        /// be built.
        /// </summary>
        private readonly ControllerFactory _controllerContext;
        private readonly IApplicationMarketplace _applicationMarketplace;
        private readonly ICommandFactory _commandFactory;
        private readonly MachinesStatistics _machineStatistics;
        private readonly IEventStreaming _es;
        /// <summary>
        /// Used only to raise MachineLoadingStarts for the icon when a download is running or has
        /// just been requested.
        /// </summary>
        private readonly SessionEventAggregator _eventAggregator;

        /// <summary>
        /// When true, games that are gift-coming-soon or pay-to-unlock are declined without any
        /// message.
        /// </summary>
        public bool IsFreeSpinsMode;
        /// <summary>
        /// Icon whose GameModel holds every lock flag checked here; ShowTooltip on it gives
        /// feedback for locked games.
        /// </summary>
        public GameIconViewModel Game;
        /// <summary>
        /// Only the Tournamania value changes behaviour: StartGame then marks the Tournamania panel
        /// as open.
        /// </summary>
        public GameLaunchSource LaunchSource;
        public string LaunchSourceAdditionalId;

        /// <summary>
        /// Numeric view of LaunchSourceAdditionalId. "42" reads as 42, while null or "abc" fails
        /// TryParse and reads as 0; setting 42 stores "42".
        /// </summary>
        public long LaunchSourceId
        {
            get { long id; return long.TryParse(LaunchSourceAdditionalId, out id) ? id : 0; }
            set { LaunchSourceAdditionalId = value.ToString(); }
        }
        public string OriginId;

        public GameLaunchController(RenvatraAnalytics analytics, UIFactory uiFactory, GamerSettings gamerSettings, IRemoteResourceManager<int, RemoteResource> remoteResourceManager,
            ProgressReporter<int> progressReporter, INetworkConnectionManager netwrokConnectionManager, IOverlayFactory overlayFactory,
            GameSession gameSession, LoyaltyService loyaltyService, ITournamaniaService tournamaniaService, ControllerFactory controllerContext,
            IApplicationMarketplace applicationMarketplace, ICommandFactory commandFactory, MachinesStatistics machinesStatistics, IEventStreaming es, SessionEventAggregator eventAggregator)
            : base(uiFactory, overlayFactory)
        {
            _analytics = analytics;
            _gamerSettings = gamerSettings;
            _remoteResourceManager = remoteResourceManager;
            _progressReporter = progressReporter;
            _netwrokConnectionManager = netwrokConnectionManager;
            _gameSession = gameSession;
            _loyaltyService = loyaltyService;
            _tournamaniaService = tournamaniaService;
            _controllerContext = controllerContext;
            _applicationMarketplace = applicationMarketplace;
            _commandFactory = commandFactory;
            _machineStatistics = machinesStatistics;
            _es = es;
            _eventAggregator = eventAggregator;
        }

        public override bool HasFastInitialization
        {
            get { return true; }
        }

        /// <summary>
        /// Exposes the injected factory to meet the ICommandFactoryAware contract.
        /// </summary>
        public ICommandFactory CommandFactory
        {
            get { return _commandFactory; }
        }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// Returns false as soon as any connection type is present. Offline, it sends the
        /// lost-connection event, waits for the local-error popup to close and returns true,
        /// leaving it to the caller to complete.
        /// </summary>
        private async Task<bool> ConnectionNotAvailable()
        {
            if (_netwrokConnectionManager.ConnectionType != NetworkConnection.None)
                return false;
            _es.SendEvent(new ConnectionLostPopupEvent());
            await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<ConnectionLostPopup>().SetLocalConnectionErrorText());
            return true;
        }

        /// <summary>
        /// The checks run in order and each branch returns, so a game that is both in maintenance
        /// and featured gets the maintenance popup.
        /// </summary>
        protected override async void OnStart()
        {
            var game = Game.GameModel;


            // Coming-soon games end the controller with no popup or tooltip.
            if (game.IsComingSoon)
            {
                Complete(Unit.Nothing);
                return;
            }

            // Offline, the connection popup is enough. Online, the store update page opens only
            // when the mandatory-download popup completes rather than being cancelled.
            if (game.AppUpdateRequired)
            {

                if (await ConnectionNotAvailable())
                    Complete(Unit.Nothing);
                else
                {
                    var result = await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<MandatoryDownloadRequiredPopup>().ForGameAndStore(game.Name, _applicationMarketplace.Name));
                    if(result.IsCompleted)
                        _applicationMarketplace.OpenUpdatePage();

                    Complete(Unit.Nothing);
                }
                return;
            }

            // Placed after the update check, so an update-required game still prompts for the app
            // update in free-spins mode.
            if (IsFreeSpinsMode && (game.IsGiftComingSoon || game.IsPayToUnlock))
            {
                Complete(Unit.Nothing);
                return;
            }

            if (game.IsMaintenance)
            {
                _analytics.TrackUI("/launch-game/under-maintenance/");
                await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<UnderMaintenancePopup>());
                Complete(Unit.Nothing);
                return;
            }

            // Featured games use their own unlock level. For example, with
            // UnlockedAsFeaturedFromLevel 20, a level-15 user gets a "from level 20" tooltip,
            // while a user at level 20 or above continues.
            if (game.IsFeatured)
            {
                if (game.UnlockedAsFeaturedFromLevel > _gameSession.UserInfo.level)
                {
                    Game.ShowTooltip(string.Format(AppResources.MachineIcons_FromLevel, Game.GameModel.UnlockedAsFeaturedFromLevel));
                    Complete(Unit.Nothing);
                }
                else
                {
                    await CheckFacebookUnlockFlow();
                }
                return;
            }

            if (game.IsClassicRoom)
            {
                // FromLevel3 formats the literal 3, while FromLevel takes the classic room's
                // AllGamesUnlockLevel; only Unlocked goes on toward launch.
                switch (game.SlotoClassicState)
                {
                    case SlotoClassicState.FromLevel3:
                        Game.ShowTooltip(string.Format(AppResources.MachineIcons_FromLevel, 3));
                        Complete(Unit.Nothing);
                        break;
                    case SlotoClassicState.Tomorrow:
                        Game.ShowTooltip(AppResources.MachineIcons_UnlockTomorrow);
                        Complete(Unit.Nothing);
                        break;
                    case SlotoClassicState.FromLevel:
                        Game.ShowTooltip(string.Format(AppResources.MachineIcons_FromLevel, _gameSession.ClassicRoomSettings.AllGamesUnlockLevel));
                        Complete(Unit.Nothing);
                        break;
                    case SlotoClassicState.Unlocked:
                        await CheckFacebookUnlockFlow();
                        break;
                }
                return;
            }

            // A game already bought skips the level and tier gates entirely.
            if (game.IsUnlockedByPay)
            {
                await CheckFacebookUnlockFlow();
                return;
            }

            // For level-gated games the level is checked first, then tier, then the paid-unlock
            // offer. For example, a game from level 10 and tier 2, with a level-8 user whose
            // SocialStatus casts to 3, passes on tier and launches.
            if (game.CanBeOpenedByLevel || game.CanBeOpenedByTier)
            {
                if (game.CanBeOpenedByLevel)
                {
                    if (game.UnlockedAsRegularFromLevel <= _gameSession.UserInfo.level)
                    {
                        await CheckFacebookUnlockFlow();
                        return;
                    }
                    if (game.CanBeOpenedByTier)
                    {
                        if (game.UnlockedFromTier <= (int) _loyaltyService.SocialStatus)
                        {
                            await CheckFacebookUnlockFlow();
                            return;
                        }
                    }
                    if (game.IsPayToUnlock)
                    {
                        await PayToUnlockFlow();
                        return;
                    }
                    // Reached only when neither level nor tier unlocks the game and paying is not
                    // offered; the tooltip names the level even if a tier would also unlock it.
                    Game.ShowTooltip(string.Format(AppResources.MachineIcons_FromLevel, Game.GameModel.UnlockedAsRegularFromLevel));
                    Complete(Unit.Nothing);
                }
                else if (game.CanBeOpenedByTier)
                {
                    if (game.UnlockedFromTier <= (int)_loyaltyService.SocialStatus)
                    {
                        await CheckFacebookUnlockFlow();
                        return;
                    }
                    if (game.IsPayToUnlock)
                    {
                        await PayToUnlockFlow();
                        return;
                    }
                    // With no tier name, no tooltip is shown but the controller still completes.
                    var statusName = _loyaltyService.GetTierName(game.UnlockedFromTier);
                    if (statusName != null)
                        Game.ShowTooltip(string.Format(AppResources.MachineIcons_FromStatus, statusName.ToUpperInvariant()));
                    Complete(Unit.Nothing);
                }
            }
            else
            {
                // With no level or tier route, only paying can open the game; otherwise the tap
                // ends silently.
                if (game.IsPayToUnlock)
                {
                    await PayToUnlockFlow();
                    return;
                }

                Complete(Unit.Nothing);
            }

        }

        /// <summary>
        /// The analytics path embeds the game name. After the connection check, the purchase runs
        /// as a child controller given the game model, and this flow waits for its result.
        /// </summary>
        private async Task PayToUnlockFlow()
        {
            _analytics.TrackUI(string.Format("/pay-to-unlock/{0}/unlock-now-button/", Game.GameModel.Name));

            if (await ConnectionNotAvailable())
            {
                Complete(Unit.Nothing);
                return;
            }

            var result = await this.CreateAndAddController<BuyMachineUnlockController, MachineUnlockResult>(_controllerContext, _overlayFactory, c => c.Game = Game.GameModel);
            // A cancelled purchase controller ends the launch with nothing changed.
            if(!result.IsCompleted)
            {
                Complete(Unit.Nothing);
                return;
            }
            var buyResult = result.Result;

            // The model is updated and downloads are reprocessed before any launch, so
            // LaunchGameFlow sees the game as paid.
            if (buyResult.IsUnlocked)
                OnGameUnlockedByPay();

            // A game unlocked without PlayNow stays unlocked but is not opened.
            if(buyResult.IsUnlocked && buyResult.PlayNow)
                await CheckFacebookUnlockFlow();
            else
                Complete(Unit.Nothing);
        }

        /// <summary>
        /// Games without the Facebook flag go straight to LaunchGameFlow. Otherwise a connection is
        /// needed and the unlock popup is created remotely; if creation is cancelled, the
        /// controller completes.
        /// </summary>
        private async Task CheckFacebookUnlockFlow()
        {
            var game = Game.GameModel;
            if (!game.IsFacebookUnlock)
            {
                await LaunchGameFlow();
                return;
            }

            if (await ConnectionNotAvailable())
            {
                Complete(Unit.Nothing);
                return;
            }

            UnlockWithFacebookPopup fbPopup;

            var popupResult = await this.CreateRemote(() => _uiFactory.CreateAndInitialize<UnlockWithFacebookPopup>().ForGame(Game.GameModel));
            if (popupResult.IsCancelled)
            {
                Complete(Unit.Nothing);
                return;
            }

            fbPopup = popupResult.Result;

            // The using block disposes the popup once Show returns, after the click handler had
            // its chance to run while the popup was up.
            using (fbPopup)
            {
                // Subscribed before showing so a click during display reaches the login flow.
                fbPopup.ConnectToFacebookClicked += OnConnectToFacebookClicked;
                _analytics.TrackUI(string.Format("/lobby/connect_to_unlock/{0}/", game.Name));
                await ViewContext.Show(fbPopup, StopToken);
            }

            Complete(Unit.Nothing);
        }
  
        /// <summary>
        /// Runs social login with an account built from the current session and user, tagged with
        /// source "unlock_game". Only a completed login with non-null user info bubbles a
        /// LoginEvent and completes; a failed or cancelled login leaves the popup open.
        /// </summary>
        private async void OnConnectToFacebookClicked()
        {
            var res = await this.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>(_controllerContext, _overlayFactory, c =>
            {
                c.StandaloneAccountInfo = new AccountInfo(_gameSession.Session, _gameSession.UserInfo);
                c.Source = "unlock_game";
            });

            if (res.IsCompleted && res.Result != null)
            {
                _analytics.TrackUI("/fconnect/from-unlock-game/");
                DispatchBubblingEvent(new LoginEvent(res.Result));
                Complete(Unit.Nothing);
            }
        }

        /// <summary>
        /// Flips the model from pay-to-unlock to unlocked-by-pay and refreshes it. It then collects
        /// the ids of available, non-embedded games that are still locked at the user's level and
        /// social status, and hands them to ProcessNewUnlockedBundles.
        /// </summary>
        private void OnGameUnlockedByPay()
        {
            var score = Game.GameModel;
            score.IsPayToUnlock = false;
            score.IsUnlockedByPay = true;
            score.Refresh();

            var toDownload = _gameSession.Games.All.Where(g => g.IsAvailable && !g.IsEmbedded && !g.IsUnlocked(_gameSession.UserInfo.level, _loyaltyService.SocialStatus)).ToList();
            var ids = toDownload.Select(r => r.GameId).ToList();

            _remoteResourceManager.ProcessNewUnlockedBundles(ids, false, 0);
        }

        /// <summary>
        /// Checks connectivity first, even for games bundled in the app. Embedded games then start
        /// at once without any download status check.
        /// </summary>
        private async Task LaunchGameFlow()
        {
            if (await ConnectionNotAvailable())
            {
                Complete(Unit.Nothing);
                return;
            }

            var game = Game.GameModel;
            if (game.IsEmbedded)
            {
                StartGame();
                Complete(Unit.Nothing);
                return;
            }

            // The download status picks one of four branches; a status matching none of them falls
            // through to completion with no action.
            var status = _remoteResourceManager.GetStatus(game.GameId, false);
            if (status.IsDownloading)
            {
                RaiseMachineLoadingStarts();
                await ShowItsOnTheWay();
            }
            else if (status.IsInQueue)
            {
                _remoteResourceManager.DownloadOrPrioritize(game.GameId, false);
                RaiseMachineLoadingStarts();
                await ShowItsOnTheWay();
            }
            else if (status.IsDownloaded)
            {
                var updateFlowShown = false;
                if (status.HasUpdate)
                {
                    if (await ShouldUpdate())
                        updateFlowShown = _remoteResourceManager.Update(game.GameId);
                }
                if (!updateFlowShown)
                {
                    StartGame();
                }
            }
            else if (status.IsPending || status.IsDelayed)
            {
                var shouldDownload = false;
                var is3G = false;

                var connectionType = _netwrokConnectionManager.ConnectionType;
                // Offline, the popup carries machine-download error text with the game name
                // instead of the local error text.
                if (connectionType == NetworkConnection.None)
                {
                    _es.SendEvent(new ConnectionLostPopupEvent());
                    await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<ConnectionLostPopup>().SetMachineDownloadErrorText(game.Name));
                }
                else
                {
                    // Delayed status is checked before Wi-Fi, so a delayed bundle gets the
                    // size-aware mobile prompt even on Wi-Fi. Confirming it sets both flags, and
                    // is3G then reaches DownloadOrPrioritize.
                    if (connectionType == NetworkConnection.HSPAType || status.IsDelayed)
                    {
                        // The size comes from the session's game list for this GameId and is shown
                        // in the popup.
                        var machineControllerPopularityScoreSize = _gameSession.Games.GetSize(game.GameId);
                        var result = await ShouldDownloadOn3G(machineControllerPopularityScoreSize);
                        shouldDownload = result;
                        is3G = result;
                    }
                    else if (connectionType == NetworkConnection.Wifi)
                        shouldDownload = await ShouldDownload();

                    // Connection types other than None, HSPA and Wi-Fi leave shouldDownload false,
                    // so nothing is queued.
                    if (shouldDownload)
                    {
                        _remoteResourceManager.DownloadOrPrioritize(game.GameId, is3G);
                        RaiseMachineLoadingStarts();
                    }
                }
            }

            // Completes after any branch; downloads carry on in the remote resource manager after
            // this controller ends.
            Complete(Unit.Nothing);
        }

        private void RaiseMachineLoadingStarts()
        {
            // Raised only when the icon object exists, so listeners always receive a non-null
            // icon.
            if (Game.GamesIcon != null)
                _eventAggregator.MachineLoadingStarts.Raise(Game.GamesIcon);
        }

        /// <summary>
        /// Records the game as last opened, in the classic-room setting or the regular one. It
        /// looks up the game's contest, registers the launch in statistics, and bubbles a
        /// SwitchGameEvent with the model and contest id for a parent to carry out the switch.
        /// </summary>
        private void StartGame()
        {
            _analytics.TrackUI("/launch-game/starting/");
            var score = Game.GameModel;
            if (score.IsClassicRoom)
            {
                _gamerSettings.LastOpenGameClassicRoom.Value = score.GameId;
            } else
            {
                _gamerSettings.LastOpenGame.Value = score.GameId;
            }
  
            long contestId = _tournamaniaService.GetContestForGame(score.GameId);

            if (LaunchSource == GameLaunchSource.Tournamania)
                _gamerSettings.IsTournamaniaPanelOpen = true;

            _machineStatistics.Register(score.GameId);

            DispatchBubblingEvent(new SwitchGameEvent(score, contestId));
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        private Task ShowItsOnTheWay()
        {
           _analytics.TrackUI("/launch-game/its-on-the-way/");
            var game = Game.GameModel;
            // The reported value is scaled by 100 for display; a state value of 0.35 is shown as
            // 35.
            var percent = _progressReporter.GetState(game.GameId);
            return this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<ItsOnTheWayPopup>().AsItsOnTheWay(game.Name, percent.Value * 100f));
        }

        /// <summary>
        /// Completing the popup counts as consent and cancelling as refusal; ShouldDownloadOn3G and
        /// ShouldUpdate map their popups the same way.
        /// </summary>
        public async Task<bool> ShouldDownload()
        {
            _analytics.TrackUI("/launch-game/download-required/");
            var result = await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<ItsOnTheWayPopup>().AsDownloadRequired(Game.GameModel.Name));
            return result.IsCompleted;
        }

        public async Task<bool> ShouldDownloadOn3G(int size)
        {
            _analytics.TrackUI("/launch-game/download-required-3g/");
            var result = await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<ItsOnTheWayPopup>().AsDownloadRequiredOn3G(Game.GameModel.Name, size));
            return result.IsCompleted;
        }

        public async Task<bool> ShouldUpdate()
        {
            _analytics.TrackUI("/launch-game/update-available/");
            var result = await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<ItsOnTheWayPopup>().AsUpdateAvailable(Game.GameModel.Name));
            return result.IsCompleted;
        }

        /// <summary>
        /// Shows a one-button generic popup with OK, title and message text, and returns when it
        /// closes.
        /// </summary>
        public async Task ShowNotImplementedPopup()
        {
            await this.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<GenericPopup>().WithOneButton(AppResources.Popups_btnName_Ok, AppResources.Popups_title_NotImplemented, AppResources.Popups_line_HurryUpReleaseComing));
        }
    }
}
