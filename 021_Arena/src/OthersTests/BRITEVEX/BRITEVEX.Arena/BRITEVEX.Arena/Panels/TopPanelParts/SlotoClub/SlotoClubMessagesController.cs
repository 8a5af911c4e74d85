/*
 * Shows queued Sloto Club messages one at a time. Until the club model has data, it waits for the
 * LevelMap FeatureActivated event. After that, each trigger (messages updated, navigation stack
 * updated, level-up finished, message closed) calls TryShowMessages. That method proceeds only
 * when the controller is alive, the queue is non-empty, no message is in progress and the
 * navigation stack counts as empty. A message is taken from the repository, applied to the model,
 * shown as a pass-status popup or passed straight through, and then bubbled to the parent as
 * SlotoClubUpdateProgressEvent before the next one is tried.
 */
using System;
using System.Threading.Tasks;
using Core.Controllers.Infra.Events;
using Core.Utils;
using EventBus;
using EventBus.Extensions;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Tools;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.GameState;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.UI.Components.MessageBox;
using XLog;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub;
using BRITEVEX.Shared.SlotoClub.ClubArena;
using BRITEVEX.Shared.SlotoClub.Command;
using BRITEVEX.Shared.SlotoClub.Model.Dto;
using BRITEVEX.Shared.SlotoClub.Model.Events;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.Shared.SlotoClub.Service;
using SYDENOR.Common.View;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.TopPanelParts.SlotoClub
{
    public class SlotoClubMessagesController : UIControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(SlotoClubMessagesController));
        private readonly ICommandFactory _commandFactory;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly GameSession _gameSession;
        private readonly IUserInfoProvider _userInfoProvider;
        private readonly INavigationStack _navigationStack;
        /// <summary>
        /// The message being handled. A non-null value is what IsProcessingMessage reports, and it
        /// is cleared when the message closes or its popup assets fail to load.
        /// </summary>
        private ISlotoClubMessage _message;
        private readonly SlotoClubSettings _slotoClubSettings;
        private readonly ISlotoClubMessagesService _slotoClubMessagesService;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private IDisposable _featureActivatedSubscription;
        private IDisposable _levelUpCompletedSubscription;
        
        public event Action ShowLobby = () => { };

        public SlotoClubMessagesController(GameSession gameSession, IUserInfoProvider userInfoProvider,
            IRemoteAssetsHandler assetsHandler, ICommandFactory commandFactory, IUIFactory uiFactory,
            IOverlayFactory overlayFactory,
            ISlotoClubMessagesService slotoClubMessagesService, INavigationStack navigationStack,
            SlotoClubSettings slotoClubSettings,
            IEventBusSubscriber eventBusSubscriber) : base(uiFactory, overlayFactory)
        {
            _gameSession = gameSession;
            _userInfoProvider = userInfoProvider;
            _navigationStack = navigationStack;
            _commandFactory = commandFactory;
            _assetsHandler = assetsHandler;
            _slotoClubSettings = slotoClubSettings;
            _slotoClubMessagesService = slotoClubMessagesService;
            _eventBusSubscriber = eventBusSubscriber;
        }

        private ISlotoClubModelRepository ModelRepository => _gameSession.SlotoClubModelRepository;
        public override bool HasFastInitialization => true;
        private ApplicationState PanelApplicationState => PropertyHolder.Get<ApplicationState>();
        private bool IsInMachine => PanelApplicationState == ApplicationState.MACHINE;
        public bool IsProcessingMessage => _message != null;
        /// <summary>
        /// A stack whose top entry is IIgnoredCancellable counts as empty, so such entries do not
        /// block messages.
        /// </summary>
        private bool IsNavigationStackEmpty => _navigationStack.IsEmpty || _navigationStack.Last() is IIgnoredCancellable;

        private bool IsMessageCanBeShown => IsControllerAlive && !ModelRepository.IsMessagesEmpty && !IsProcessingMessage &&
                                            IsNavigationStackEmpty;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            if (ModelRepository.IsEmpty)
            {
                _featureActivatedSubscription = _eventBusSubscriber.SubscribeSimple("LevelMap", "FeatureActivated", InitializeMessagesHandling);
            }
            else
            {
                InitializeMessagesHandling();
            }
        }

        /// <summary>
        /// Also serves as the FeatureActivated callback. If the model is still empty, the
        /// subscription is kept so the next event retries. Once data exists, the subscription is
        /// dropped and the handlers are attached.
        /// </summary>
        private async void InitializeMessagesHandling()
        {
            if (ModelRepository.IsEmpty)
            {
                return;
            }
            
            _featureActivatedSubscription.DisposeIfNotNull();
            _slotoClubMessagesService.Initialize();
            _slotoClubSettings.SetCurrentGoalMessageScope(ModelRepository.ClubPointValue);
            ModelRepository.SlotoClubMessagesUpdated += OnMessagesUpdated;
            _navigationStack.Updated += OnStackUpdated;
            await TryShowMessages();
        }

        private async void OnMessagesUpdated()
        {
            await TryShowMessages();
        }

        /// <summary>
        /// Level-up reward messages wait while the user's level is below the level in the message.
        /// In that case a LevelUpFinished subscription replaces any earlier one, HandleMessage is
        /// not called and _message stays null. Example: user level 9 and message level 10 gives 9
        /// &lt; 10, so the message waits; at level 10 it is handled now. Other messages, and
        /// level-up messages without additional data, are handled at once.
        /// </summary>
        private Task TryShowMessages()
        {
            if (!IsMessageCanBeShown)
            {
                return TaskUtils.CompletedTask;
            }

            // Inspected only to choose a path. HandleMessage takes its message separately through
            // ProccesMessagesQueue.
            ISlotoClubMessage message = ModelRepository.GetMessage;
            string rewardType = message.Data?.RewardData.rewardType;
            AdditionalData additionalData = message.Data?.additionalData;
            if (rewardType == "LEVEL_UP_RAFFLE" || rewardType == "LEVEL_UP_REGULAR")
            {
                if (additionalData != null && LevelUpRewardPredicate(additionalData.userLevel))
                {
                    _levelUpCompletedSubscription.DisposeIfNotNull();
                    _levelUpCompletedSubscription = _eventBusSubscriber.Subscribe<int>("SM.Machines:LevelUp", "LevelUpFinished", OnLevelUpFlowFinished);
                }
                else
                {
                    return HandleMessage();
                }
            }
            else
            {
                return HandleMessage();
            }

            return TaskUtils.CompletedTask;
        }

        /// <summary>
        /// Drops the one-shot subscription and retries, now that the level-up flow has finished.
        /// </summary>
        private async void OnLevelUpFlowFinished(int level)
        {
            _levelUpCompletedSubscription.DisposeIfNotNull();
            _levelUpCompletedSubscription = null;
            await TryShowMessages();
        }
        
        /// <summary>
        /// Setting _message first marks a message as in progress, so triggers arriving during the
        /// popup's await return early.
        /// </summary>
        private Task HandleMessage()
        {
            _message = ModelRepository.ProccesMessagesQueue();
            UpdateData(_message.Data);
            return ShowMessageByType(_message);
        }

        private void UpdateData(SlotoClubProgressMessage data)
        {
            if (data != null)
            {
                ModelRepository.UpdateData(data);
            }
        }

        /// <summary>
        /// Club status types need the sloto_club_popups assets, which are awaited with the stop
        /// token and followed by an alive check. On load failure the error is logged and _message
        /// is cleared, with no progress event and no retry until another trigger. Other types skip
        /// the popup and go straight to progress and close.
        /// </summary>
        private async Task ShowMessageByType(ISlotoClubMessage message)
        {
            if (SlotoClubSettings.ClubStatusMessages.Contains(message.Type))
            {
                var clubPopupsLoaded = await _assetsHandler.RequestAndWait(
                    "sloto_club_popups", StopToken);

                if (!IsControllerAlive)
                {
                    return;
                }

                if (clubPopupsLoaded)
                {
                    await ShowSlotoClubPassStatusPopup(message.Type);
                }
                else
                {
                    Log.Error(LogCategory.Feature | LogCategory.Resources,
                        "Sloto Club popup assets wasn't loaded");
                    _message = null;
                }
            }
            else
            {
                OnUpdateProgress();
                OnMessageClosed();
            }
        }

        private async Task ShowSlotoClubPassStatusPopup(SlotoClubMessageType popupType)
        {
            var result = await _commandFactory.Get<ShowSlotoClubPassStatusPopupCommand>()
                .Execute(this, popupType, IsInMachine);
            // The popup result is processed before OnUpdateProgress and OnMessageClosed.
            // OnUpdateProgress must run before OnMessageClosed because it reads _message, which
            // closing clears.
            ProcessClubPopupResult(result);
            OnUpdateProgress();
            OnMessageClosed();
        }

        /// <summary>
        /// Both arena-related buttons raise ShowLobby, which SlotoClubController forwards to its
        /// own ShowLobby.
        /// </summary>
        private void ProcessClubPopupResult(SlotoClubPopupResult result)
        {
            if (result == SlotoClubPopupResult.BackToClubButtonClicked ||
                result == SlotoClubPopupResult.ArenaButtonClicked)
            {
                ShowLobby();
            }
        }

        private bool LevelUpRewardPredicate(int level) => _userInfoProvider.UserLevel < level;

        private void OnStackUpdated()
        {
            if (IsNavigationStackEmpty)
                TryShowMessages();
        }

        private void OnUpdateProgress()
        {
            DispatchBubblingEvent(new SlotoClubUpdateProgressEvent(_message));
        }

        /// <summary>
        /// Clearing _message and retrying drains the queue one message at a time. The retry is not
        /// awaited.
        /// </summary>
        private void OnMessageClosed()
        {
            Log.Debug(LogCategory.Feature | LogCategory.Api, "Sloto Club message closed ");
            _message = null;
            TryShowMessages();
        }

        /// <summary>
        /// Only the messages-updated handler is removed here. The navigation stack handler and the
        /// event bus subscriptions are released in OnDispose.
        /// </summary>
        protected override void OnStop()
        {
            ModelRepository.SlotoClubMessagesUpdated -= OnMessagesUpdated;
        }

        protected override void OnDispose()
        {
            _featureActivatedSubscription.DisposeIfNotNull();
            _levelUpCompletedSubscription.DisposeIfNotNull();
            _navigationStack.Updated -= OnStackUpdated;
        }
    }
}
