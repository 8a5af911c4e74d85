/*
 * Keeps the top panel in step with the player's Sloto Club state. OnStart takes the club model
 * from the game session and, when that model has data, it subscribes to the model's shown-message
 * event, starts a repeating club timer, refreshes the double XP indicator, plays the first-time
 * club video and may open the club arena. The timer listeners compare end times with UTC now and
 * refetch data when time is up. They then re-poll after a configured delay until the server
 * reports the expected state. A child SlotoClubMessagesController shows queued messages and
 * bubbles progress events back to HandleEvent.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using DynamicConfig;
using EventBus;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.GameState;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI;
using XLog;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub;
using BRITEVEX.Shared.SlotoClub.ClubArena;
using BRITEVEX.Shared.SlotoClub.Command;
using BRITEVEX.Shared.SlotoClub.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Events;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.Shared.SlotoClub.Service;
using BRITEVEX.Arena.Panels.UI.Facelift;
using BRITEVEX.Boosters.API.Service;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Arena.Panels.TopPanelParts.SlotoClub
{
    public class SlotoClubController : ControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SlotoClubController");

        private readonly IControllerFactory _controllerContext;
        private readonly FaceliftTopPanel _panel;
        private readonly GameSession _gameSession;
        private readonly ISlotoClubDataService _slotoClubDataService;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly ICommandFactory _commandFactory;
        private readonly IGamerSettings _gamerSettings;
        private readonly IBoostersService _boostersService;
        private readonly IEventBusPublisher _publisher;

        private SlotoClubMessagesController _slotoClubMessagesController;
        /// <summary>
        /// Null whenever no countdown is running. Only DestroyClubTimer clears it, and the
        /// time-is-up handlers return early when it is null.
        /// </summary>
        private GameTimer _clubTimer;
        /// <summary>
        /// Deadlines of the retry polls that are armed when refetched data still shows the old
        /// state: UTC now plus SlotoClubTimerRestartDurationSec.
        /// </summary>
        private DateTime _inClubSyncWithServerEndTime;
        private DateTime _bonusModeSyncWithServerEndTime;
        private ISlotoClubModelRepository _slotoClubModelRepository;

        private ApplicationState PanelApplicationState => PropertyHolder.Get<ApplicationState>();

        /// <summary>
        /// Starts with an empty handler, so raising it without subscribers does not throw.
        /// OnInitialize forwards the child's ShowLobby here.
        /// </summary>
        public event Action ShowLobby = () => { };

        public SlotoClubController(IControllerFactory controllerContext, FaceliftTopPanel panel,
            ISlotoClubDataService slotoClubDataService, GameSession gameSession,
            IDynamicConfig dynamicConfig, ICommandFactory commandFactory,
            IGamerSettings gamerSettings, IBoostersService boostersService, IEventBusPublisher publisher)
        {
            _panel = panel;
            _controllerContext = controllerContext;
            _slotoClubDataService = slotoClubDataService;
            _gameSession = gameSession;
            _dynamicConfig = dynamicConfig;
            _commandFactory = commandFactory;
            _gamerSettings = gamerSettings;
            _boostersService = boostersService;
            _publisher = publisher;
        }

        protected override void OnInitialize()
        {
            Log.Debug(LogCategory.Feature | LogCategory.Api, "SlotoClubMessagesController creating");
            _slotoClubMessagesController = _controllerContext.CreateEx<SlotoClubMessagesController>().Build();
            _slotoClubMessagesController.ShowLobby += () => ShowLobby();
            AddController(_slotoClubMessagesController);
        }

        /// <summary>
        /// Outside the club, a reminder is shown only when no message is being processed and the
        /// queue is empty. Inside the club, the arena opens on the best-results page. Outside the
        /// club with messages pending, the click does nothing.
        /// </summary>
        private void ShowMessageOnClubProgressClick()
        {
            if (!_slotoClubMessagesController.IsProcessingMessage && _slotoClubModelRepository.IsMessagesEmpty &&
                !_gameSession.SlotoClubModelRepository.InClub)
            {
                _slotoClubModelRepository.ShowReminderMessage();
            }
            else if (_gameSession.SlotoClubModelRepository.InClub)
            {
                _commandFactory.Get<OpenSlotoClubArenaCommand>()
                    .Execute(this, SlotoClubArenaPage.UsersBestResults);
            }
        }

        protected override void OnViewContextChanged(IViewContext viewContext)
        {
            _slotoClubMessagesController.SetViewContext(viewContext);
        }

        /// <summary>
        /// Async void: the video is awaited, and the controller may stop while it plays, so
        /// IsControllerAlive is rechecked before opening the arena. An empty repository leaves the
        /// timer, the subscription and the indicator untouched.
        /// </summary>
        protected override async void OnStart()
        {
            _slotoClubModelRepository = _gameSession.SlotoClubModelRepository;
            if (!_slotoClubModelRepository.IsEmpty)
            {
                _slotoClubModelRepository.SlotoClubMessageIsShowing += OnSlotoClubMessageIsShowing;
                InitSlotoClubTimer();
                UpdateDoubleXpIndication();
                await ShowInClubVideo();
                if (IsControllerAlive)
                    OpenSlotoClubArena();
            }
        }

        /// <summary>
        /// The timer exists only in the club or in bonus mode. DestroyClubTimer runs first, so
        /// ShowIntro and ClubRoundFinished can call this again without creating a second timer or
        /// duplicate listeners. Each listener is attached only for the state that is active at this
        /// moment.
        /// </summary>
        private void InitSlotoClubTimer()
        {
            if (_slotoClubModelRepository.IsBonusMode || _slotoClubModelRepository.InClub)
            {
                DestroyClubTimer();
                _clubTimer = new GameTimer(1000, _panel.Game.FramePulse, GameTimer.TimerMode.Repeat);
                _clubTimer.Start();
                Log.Debug(LogCategory.Feature | LogCategory.Api, "Sloto club timer started");
                InitBonusModeTimeIsUpListener();
                InitInClubTimeIsUpListener();
            }
        }

        private void InitInClubTimeIsUpListener()
        {
            if (_slotoClubModelRepository.InClub)
            {
                _clubTimer.Elapsed += InClubTimeIsUpListener;
            }
        }

        /// <summary>
        /// Checked on every tick. InClubTimeIsUp removes this listener before its await, so later
        /// ticks cannot start a second request.
        /// </summary>
        private void InClubTimeIsUpListener()
        {
            var model = _slotoClubModelRepository;
            if (model.EndTime <= DateTime.UtcNow)
            {
                InClubTimeIsUp();
            }
        }

        private void InClubTimerSyncWithServerListener()
        {
            if (_inClubSyncWithServerEndTime <= DateTime.UtcNow)
                InClubTimeIsUp();
        }

        /// <summary>
        /// After the refetch there are three cases. Out of club and out of bonus mode destroys the
        /// timer. Out of club but in bonus mode leaves the timer to the bonus listener. Still in
        /// club means the expected result has not arrived, so a retry is armed. Example: with
        /// restart_timer_duration_sec at 5, the sync listener calls this again on the first tick at
        /// least 5 seconds later, and this repeats until InClub turns false.
        /// </summary>
        private async void InClubTimeIsUp()
        {
            Log.Debug(LogCategory.Feature | LogCategory.Api, "Sloto club timer is up");
            if (_clubTimer == null)
            {
                return; 
            }
            
            RemoveInClubTimerListeners();
            var data = await _slotoClubDataService.GetSlotoClubData();
            if (!IsControllerAlive)
            {
                return;
            }

            _slotoClubModelRepository.UpdateData(data);

            if (!_slotoClubModelRepository.InClub)
            {
                if (!_slotoClubModelRepository.IsBonusMode)
                    DestroyClubTimer();
            }
            else
            {
                Log.Debug(LogCategory.Feature | LogCategory.Api, "Sloto club: expected last pass result is not received");
                _inClubSyncWithServerEndTime = DateTime.UtcNow.AddSeconds(SlotoClubTimerRestartDurationSec);
                _clubTimer.Elapsed += InClubTimerSyncWithServerListener;
            }
        }

        private void RemoveInClubTimerListeners()
        {
            if (_clubTimer != null)
            {
                _clubTimer.Elapsed -= InClubTimeIsUpListener;
                _clubTimer.Elapsed -= InClubTimerSyncWithServerListener;
            }
        }

        private void InitBonusModeTimeIsUpListener()
        {
            if (_slotoClubModelRepository.IsBonusMode)
            {
                _clubTimer.Elapsed += BonusModeTimeIsUpListener;
            }
        }

        private void BonusModeTimeIsUpListener()
        {
            if (_slotoClubModelRepository.FirstPassEndTime <= DateTime.UtcNow)
            {
                BonusModeTimeIsUp();
            }
        }

        private void BonusModeTimerSyncWithServerListener()
        {
            if (_bonusModeSyncWithServerEndTime <= DateTime.UtcNow)
                BonusModeTimeIsUp();
        }

        /// <summary>
        /// Same flow as InClubTimeIsUp, keyed on FirstPassEndTime. Still in bonus mode arms a
        /// retry. Bonus ended and out of club destroys the timer. Bonus ended while in the club
        /// keeps the timer for the in-club listener.
        /// </summary>
        private async void BonusModeTimeIsUp()
        {
            Log.Debug(LogCategory.Feature | LogCategory.Api, "Sloto club bonus mode timer is up");
            if (_clubTimer == null)
            {
                return; 
            }
            
            RemoveBonusModeTimerListeners();
            var data = await _slotoClubDataService.GetSlotoClubData();
            if (!IsControllerAlive)
            {
                return;
            }

            _slotoClubModelRepository.UpdateData(data);
            if (_slotoClubModelRepository.IsBonusMode)
            {
                Log.Debug(LogCategory.Feature | LogCategory.Api,
                    "Sloto club: expected bonus mode expaired result is not received");
                _bonusModeSyncWithServerEndTime = DateTime.UtcNow.AddSeconds(
                    SlotoClubTimerRestartDurationSec);
                _clubTimer.Elapsed += BonusModeTimerSyncWithServerListener;
            }
            else if (!_slotoClubModelRepository.InClub)
            {
                DestroyClubTimer();
            }
        }

        private void RemoveBonusModeTimerListeners()
        {
            if (_clubTimer != null)
            {
                _clubTimer.Elapsed -= BonusModeTimeIsUpListener;
                _clubTimer.Elapsed -= BonusModeTimerSyncWithServerListener;
            }
        }

        /// <summary>
        /// Read from dynamic config each time a retry is armed, so a changed value applies to the
        /// next retry.
        /// </summary>
        private double SlotoClubTimerRestartDurationSec =>
            _dynamicConfig.Get<double>("sloto_club:restart_timer_duration_sec");

        /// <summary>
        /// Detaches every listener before dropping the reference. With no timer it does nothing, so
        /// repeated calls are harmless.
        /// </summary>
        private void DestroyClubTimer()
        {
            if (_clubTimer != null)
            {
                _clubTimer.Stop();
                RemoveInClubTimerListeners();
                RemoveBonusModeTimerListeners();
                _clubTimer = null;
            }
        }

        /// <summary>
        /// ShowIntro and ClubRoundFinished restart the timer for the new state. ShowIntro also
        /// marks the first-time video, which ShowInClubVideo plays on a later OnStart. ShowBonus
        /// refreshes the indicator and the background. Other message types are ignored.
        /// </summary>
        private void OnSlotoClubMessageIsShowing(ISlotoClubMessage message)
        {
            switch (message.Type)
            {
                case SlotoClubMessageType.ShowIntro:
                    InitSlotoClubTimer();
                    UpdateDoubleXpIndication();
                    MarkShowInClubVideo();
                    break;
                case SlotoClubMessageType.ShowBonus:
                    UpdateDoubleXpIndication();
                    UpdateTopPanelBackground();
                    break;
                case SlotoClubMessageType.ClubRoundFinished:
                    InitSlotoClubTimer();
                    break;
            }
        }

        private void UpdateDoubleXpIndication()
        {
            if (_slotoClubModelRepository.IsDoubleXpBonusActive)
            {
                _panel.ShowSlotoClubDoubleXpIndication();
            }
            else
            {
                _panel.HideSlotoClubDoubleXpIndication();
            }
        }

        private void MarkShowInClubVideo()
        {
            if (_slotoClubModelRepository.InClub && _slotoClubModelRepository.IsFirstTimeInClub)
            {
                _gamerSettings.SlotoClubShowFirstTimeInClubVideo.Value = true;
            }
        }

        /// <summary>
        /// Plays once: after the command completes, both the repository's first-time mark and the
        /// setting are cleared, so later starts skip the video.
        /// </summary>
        private async Task ShowInClubVideo()
        {
            if (_slotoClubModelRepository.InClub && _gamerSettings.SlotoClubShowFirstTimeInClubVideo.Value)
            {
                await _commandFactory.Get<ShowSlotoClubTutorialVideoCommand>()
                    .Execute(this, SlotoClubTutorialVideoType.SlotoClubTutorial);
                _slotoClubModelRepository.ResetFirstTimeInClub();
                _gamerSettings.SlotoClubShowFirstTimeInClubVideo.Value = false;
            }
        }

        /// <summary>
        /// Consumes SlotoClubEntering. Clearing it and setting the welcome tutorial flag means the
        /// arena opens only on the first start after the flag was set.
        /// </summary>
        private void OpenSlotoClubArena()
        {
            if (_gamerSettings.SlotoClubEntering.Value)
            {
                _gamerSettings.SlotoClubEntering.Value = false;
                _gamerSettings.ShowWelcomeClubTutorial.Value = true;
                _commandFactory.Get<OpenSlotoClubArenaCommand>()
                    .Execute(this, SlotoClubArenaPage.UsersBestResults);
            }
        }

        /// <summary>
        /// Only the machine screen switches to the regular background on a bonus message.
        /// </summary>
        private void UpdateTopPanelBackground()
        {
            if (PanelApplicationState == ApplicationState.MACHINE)
            {
                _panel.ShowRegularBackground();
            }
        }

        private void UpdateBoosters(SlotoClubMessageType messageType)
        {
            if (messageType == SlotoClubMessageType.ShowIntro ||
                messageType == SlotoClubMessageType.ClubRoundFinished)
                _boostersService.GetActiveBoosters(false);
        }

        /// <summary>
        /// Progress events come from the child's OnUpdateProgress. Each one is republished on the
        /// event bus and, for intro or round-finished messages, triggers a booster refresh.
        /// Returning true marks the event handled; other events go to the base class.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (e is SlotoClubUpdateProgressEvent slotoClubUpdateProgressMessageEvent)
            {
                _publisher.Publish("SM.SlotoClub", "SlotoClubUpdateProgress", slotoClubUpdateProgressMessageEvent.Message);
                UpdateBoosters(slotoClubUpdateProgressMessageEvent.Message.Type);
                return true;
            }

            if (e is SlotoClubProgressClickEvent)
            {
                ShowMessageOnClubProgressClick();
                return true;
            }

            return base.HandleEvent(e);
        }


        /// <summary>
        /// OnStart subscribed only when the repository was non-empty, but removing an unattached
        /// handler has no effect.
        /// </summary>
        protected override void OnStop()
        {
            DestroyClubTimer();
            _slotoClubModelRepository.SlotoClubMessageIsShowing -= OnSlotoClubMessageIsShowing;
        }

        protected override void OnDispose()
        {
        }
    }
}
