/*
 * Shows the queued in-app messages one at a time as overlay popups and records analytics for each
 * round and each message. OnStart answers a count request over the event bus, runs a first update,
 * and then starts a new update whenever the provider's state changes. RunUpdate is the body of
 * each update. For every message it applies filters, waits while the game is paused, loads the
 * message content and calls ShowInAppPopup. ShowInAppPopup picks a child controller by content
 * type and passes its outcome to HandleResult, which reports it and may run the message's action.
 * A reset event, closed by the game's Paused event and opened by Resumed, holds back the next
 * message during a pause.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core;
using EventBus;
using EventBus.Events.Data;
using EventBus.Extensions;
using Evtero;
using Evtero.Ext;
using Nito.AsyncEx;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.InApp.API.Analytics;
using BRITEVEX.InApp.API.Interfaces;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.API.UserMessages;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.Contracts;
using BRITEVEX.Shared.InApp.Providers;
using BRITEVEX.Shared.InApp.Views;
using BRITEVEX.Shared.UserMessages;
using XLog;
using LogManager = XLog.LogManager;

namespace BRITEVEX.Shared.InApp
{
    using global::EventBus.Request.Subscribe;
    using UIFactory = SYDENOR.Common.View.UIFactory;
    using IUIFactoryAware = SYDENOR.Common.View.IUIFactoryAware;
    using IControllerFactory = BRITEVEX.AutofacExtensions.Factories.IControllerFactory;
    using InAppEvents = BRITEVEX.InApp.API.Analytics.InAppEvents;

    /// <summary>
    /// Controller whose update loop, stop token, view context, analytics and action execution come
    /// from UserMessagesControllerBase. RunUpdate and the start, stop and dispose hooks are
    /// overridden here. It also exposes its overlay and UI factories through the two aware
    /// interfaces.
    /// </summary>
    public class InAppMessageController : UserMessagesControllerBase<ActionResult>, IOverlayFactoryAware, IUIFactoryAware
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("InAppMessageController");
        /// <summary>
        /// Event types that are still shown while IsUserActivelyPlaying is true. Any other event
        /// type is reported as Postponed and skipped during that round.
        /// </summary>
        private static readonly MessageEventType[] ForcedInAppEventTypes =
        {
            MessageEventType.LevelUp,
            MessageEventType.TierUp,
            MessageEventType.DailyDashLucy
        };

        /// <summary>
        /// Content types that may be shown without a downloaded content stream. For any other type,
        /// a null stream from GetInAppContent is counted as a failed impression.
        /// </summary>
        private static readonly MessageContentType[] InAppsWithoutImages =
        {
            MessageContentType.VersionUpdate,
            MessageContentType.Video,
            MessageContentType.AlbumRecompletion,
            MessageContentType.ChallengesPlusOffer,
            MessageContentType.AlbumRestart
        };

        /// <summary>
        /// The round timer starts when a round with at least one message begins, and it is applied
        /// to the round end or round cancel event.
        /// </summary>
        private const string InappRoundTimerTag = "InappRound";
        /// <summary>
        /// The showing timer restarts for each message, so each result event measures only the
        /// message it reports.
        /// </summary>
        private const string InappShowingTimerTag = "InappShowing";
        /// <summary>
        /// Starts open (true). GameOnPaused closes it and GameOnResumed opens it, so RunUpdate's
        /// WaitAsync holds the next message while the game is paused.
        /// </summary>
        private readonly AsyncManualResetEvent _manualResetEvent = new AsyncManualResetEvent(true);
        private readonly Evtero.Game _game;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IInAppApiService _inAppApiService;
        private readonly WebImageLoader _webImageLoader;
        private readonly InAppsProvider _inAppsProvider;
        private readonly InAppsSettings _inAppsSettings;
        protected readonly ICommandFactory CommandFactory;
        private readonly IControllerFactory _controllerFactory;
        private readonly IEventBusService _eventBusService;
        private readonly IAppSettings _appSettings;
        private readonly IInAppContentProcessingCommand[] _processingCommands;
        private readonly IUserInfoProvider _userInfoProvider;
        /// <summary>
        /// Not assigned in this class. While it is true, RunUpdate postpones every message whose
        /// event type is not forced.
        /// </summary>
        protected bool IsUserActivelyPlaying;
        /// <summary>
        /// Request subscription made in OnStart. It is disposed in OnStop.
        /// </summary>
        private IDisposable _subscriptionRequest;

        /// <summary>
        /// Pause and resume handlers are attached here rather than in OnStart, and they are removed
        /// only in OnDispose. This keeps the reset event in step with the game across stop and
        /// restart.
        /// </summary>
        public InAppMessageController(Evtero.Game game, UIFactory uiFactory, IOverlayFactory overlayFactory,
            IInAppApiService inAppApiService, WebImageLoader webImageLoader, BRITEVEX.Analytics.RenvatraAnalytics analytics,
            InAppsProvider inAppsProvider, InAppsSettings inAppsSettings, ICommandFactory commandFactory, InAppExpirationMonitor inAppExpirationMonitor,
            IControllerFactory controllerFactory, IEventBusService eventBusService, IAppSettings appSettings, IInAppContentProcessingCommand[] processingCommands,
            GenericCommandProxy genericCommandProxy,
            IUserInfoProvider userInfoProvider) : base(analytics, inAppExpirationMonitor, genericCommandProxy)
        {
            _game = game;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _inAppApiService = inAppApiService;
            _webImageLoader = webImageLoader;
            _inAppsProvider = inAppsProvider;
            _inAppsSettings = inAppsSettings;
            CommandFactory = commandFactory;
            _controllerFactory = controllerFactory;
            _eventBusService = eventBusService;
            _appSettings = appSettings;
            _processingCommands = processingCommands;
            _userInfoProvider = userInfoProvider;
            _game.Paused += GameOnPaused;
            _game.Resumed += GameOnResumed;
        }

        /// <summary>
        /// Passes a null user info provider to the public constructor. With a null provider,
        /// RunUpdate never takes the level-1 new-user path.
        /// </summary>
        protected InAppMessageController(Evtero.Game game, UIFactory uiFactory, IOverlayFactory overlayFactory,
            IInAppApiService inAppApiService, WebImageLoader webImageLoader, BRITEVEX.Analytics.RenvatraAnalytics analytics,
            InAppsProvider inAppsProvider, InAppsSettings inAppsSettings, ICommandFactory commandFactory, InAppExpirationMonitor inAppExpirationMonitor,
            IControllerFactory controllerFactory, IEventBusPublisher eventBusPublisher, IAppSettings appSettings, IInAppContentProcessingCommand[] processingCommands,
            GenericCommandProxy genericCommandProxy)
            : this(game, uiFactory, overlayFactory, inAppApiService, webImageLoader, analytics, inAppsProvider, inAppsSettings, commandFactory,
                inAppExpirationMonitor, controllerFactory, (IEventBusService)eventBusPublisher, appSettings, processingCommands, genericCommandProxy, null)
        {
        }

        public override bool HasFastInitialization
        {
            get { return true; }
        }

        public IOverlayFactory OverlayFactory
        {
            get { return _overlayFactory; }
        }

        public IUIFactory UIFactory
        {
            get { return _uiFactory; }
        }

        /// <summary>
        /// Funnel used for the older InAppEvents and for action result events. A subclass can
        /// override it to move those events, while the InAppEventsV2 impression events stay on the
        /// fixed "inapps" funnel.
        /// </summary>
        protected virtual string EsFunnelTag
        {
            get
            {
                return "transaction";
            }
        }

        /// <summary>
        /// The order of steps matters. The request subscription is made first, so the count request
        /// is answered even during the first round. StateChanged is attached only after the first
        /// update has finished.
        /// </summary>
        protected override async void OnStart()
        {
            base.OnStart();

            _subscriptionRequest = _eventBusService.SubscribeRequest<UnitSerializable, LoginInAppsWaitingToShowInfo>(
                    "InApps", "GetLoginInAppsWaitingToShowAmount",
                    HandleRequest);

            // Opening the reset event on stop wakes a RunUpdate that is blocked by a pause. That
            // run then sees the cancellation, sends the cancel event and returns instead of
            // waiting forever.
            StopToken.Register(() => _manualResetEvent.Set());


            await StartMessagesUpdate();

            // If the controller stopped during the first round, StateChanged is never attached, so
            // later provider changes cannot start new rounds.
            if (!IsControllerAlive)
            {
                return;
            }

            _inAppsProvider.StateChanged += OnUserMessagesUpdated;
        }

        /// <summary>
        /// Both arguments are ignored. It returns an already completed task holding how many
        /// messages the provider currently holds for the InApp source's message type. For example,
        /// three queued messages give Amount = 3.
        /// </summary>
        private Task<LoginInAppsWaitingToShowInfo> HandleRequest(UnitSerializable arg1, CancellationTokenSource arg2)
        {
            return
                Task.FromResult(new LoginInAppsWaitingToShowInfo
                {
                    Amount = _inAppsProvider.GetInAppsByType(GetMessageType(ActionSource.InApp)).Length
                });
        }


        /// <summary>
        /// Async void event handler that starts a full update round each time the provider raises
        /// StateChanged.
        /// </summary>
        protected virtual async void OnUserMessagesUpdated()
        {
            await StartMessagesUpdate();
        }

        /// <summary>
        /// A message leaves the loop in one of three ways: it is skipped with a result event, it is
        /// shown, or the loop returns on cancellation. Only a loop that reaches the end clears the
        /// provider and marks the cycle as shown.
        /// </summary>
        protected override async Task RunUpdate()
        {
            // Level-1 users get no popups, and their messages are handled by
            // HandleInAppForNewUser. A null provider, which is possible through the protected
            // constructor, skips this check.
            if (_userInfoProvider != null && _userInfoProvider.UserLevel == 1)
            {
                HandleInAppForNewUser();
                return;
            }

            var inApps = _inAppsProvider.GetInAppsByType(GetMessageType(ActionSource.InApp));

            if (!IsControllerAlive)
            {
                return;
            }

            // A round start is sent only when there is at least one message, and the matching
            // round end below uses the same condition. An empty queue therefore produces no round
            // events but still reaches SendInAppsShown.
            if (inApps.Length > 0)
            {
                Analytics.CreateEventBuilder(InAppEventsV2.InAppImpressionRoundStartEvent(InAppEventResult.Success))
                    .ApplyFunnel("inapps")
                    .StartTimer(InappRoundTimerTag)
                    .BuildAndSend();
            }

            // The cheap filters (video disabled, postponed, expired) run before the pause wait and
            // the download. Skipped messages therefore never wait for a resume and cause no
            // network traffic.
            for (int i = 0; i < inApps.Length; i++)
            {
                var inApp = inApps[i];

                // Sent for every message, including ones skipped right after it. It also restarts
                // the showing timer that the next result event applies.
                Analytics.CreateEventBuilder(InAppEventsV2.InAppImpressionStartEvent(inApp, InAppEventResult.Success))
                    .ApplyFunnel("inapps")
                    .StartTimer(InappShowingTimerTag)
                    .BuildAndSend();

                if (inApp.ContentType == MessageContentType.Video && !_inAppsSettings.IsVideoInAppsEnabled)
                {
                    Analytics.CreateEventBuilder(InAppEvents.InAppImpressionSkippedEvent(inApp))
                        .ApplyFunnel(EsFunnelTag)
                        .BuildAndSend();

                    Analytics.CreateEventBuilder(InAppEventsV2.InAppImpressionResultEvent(inApp, InAppEventResult.Disabled))
                        .ApplyFunnel("inapps")
                        .ApplyTimer(InappShowingTimerTag)
                        .BuildAndSend();

                    // Each skip publishes InAppImpressionFinished, just as a shown message does.
                    _eventBusService.PublishSimple("InApps", "InAppImpressionFinished");

                    continue;
                }

                var messageEventType = (MessageEventType) inApp.EventType;
                if (IsUserActivelyPlaying && !ForcedInAppEventTypes.Contains(messageEventType))
                {
                    Analytics.CreateEventBuilder(InAppEventsV2.InAppImpressionResultEvent(inApp, InAppEventResult.Postponed))
                        .ApplyFunnel("inapps")
                        .ApplyTimer(InappShowingTimerTag)
                        .BuildAndSend();

                    _eventBusService.PublishSimple("InApps", "InAppImpressionFinished");

                    continue;
                }

                // Compared against UtcNow at this moment. A message that was valid when it was
                // queued but expired while earlier popups were open is reported as Expired here.
                if (inApp.Expiration < DateTime.UtcNow)
                {
                    Analytics.CreateEventBuilder(InAppEventsV2.InAppImpressionResultEvent(inApp, InAppEventResult.Expired))
                        .ApplyFunnel("inapps")
                        .ApplyTimer(InappShowingTimerTag)
                        .BuildAndSend();

                    _eventBusService.PublishSimple("InApps", "InAppImpressionFinished");

                    continue;
                }

                // Returns at once when the game is not paused. While paused it waits until
                // GameOnResumed or the stop registration opens the reset event again.
                await _manualResetEvent.WaitAsync();

                // Returning here skips Clear and SendInAppsShown, so the unprocessed messages stay
                // in the provider.
                if (StopToken.IsCancellationRequested)
                {
                    SendCancelEvents();
                    return;
                }

                Log.Info(LogCategory.Feature | LogCategory.Network,
                    string.Format("Loading {0} inapp #{1} with action {2} : {3}", inApp.Data.Type, inApp.Id,
                        inApp.Data.Action, inApp.ActionData));
                
                var stream = await _inAppsProvider.GetInAppContent(inApp, StopToken);

                if (StopToken.IsCancellationRequested)
                {
                    SendCancelEvents();
                    return;
                }

                // Example: an Image message with a null stream is reported as Fail, while a
                // VersionUpdate message with a null stream goes on to its popup.
                if (!InAppsWithoutImages.Contains(inApp.ContentType) && stream == null)
                {
                    Analytics.LogEvent(
                        Analytics.CreateEventBuilder(InAppEvents.InAppImpressionFailEvent(inApp, _appSettings.LastConnectedNetworkStatus.Type))
                            .ApplyFunnel(EsFunnelTag)
                            .Build());

                    Analytics.CreateEventBuilder(InAppEventsV2.InAppImpressionResultEvent(inApp, InAppEventResult.Fail))
                        .ApplyFunnel("inapps")
                        .ApplyTimer(InappShowingTimerTag)
                        .BuildAndSend();

                    _eventBusService.PublishSimple("InApps", "InAppImpressionFinished");

                    continue;
                }

                // A message dropped by this check sends no result event and does not publish
                // InAppImpressionFinished.
                if (await CheckXHuntHidePaymentInApp(inApp))
                {
                    continue;
                }

                // The flag is true only for the final index, for example i == 2 of three messages.
                // If that final message is skipped by an earlier continue, INAPPS_CLOSED is not
                // logged.
                await ShowInAppPopup(inApp, stream, i == inApps.Length - 1);

                if (StopToken.IsCancellationRequested)
                {
                    SendCancelEvents();
                    return;
                }
            }

            // Removes every message, including those postponed or skipped in this round.
            _inAppsProvider.Clear();

            if (inApps.Length > 0)
            {
                Analytics.CreateEventBuilder(InAppEventsV2.InAppImpressionRoundEndEvent(InAppEventResult.Success))
                    .ApplyFunnel("inapps")
                    .ApplyTimer(InappRoundTimerTag)
                    .BuildAndSend();
            }

            SendInAppsShown();
        }

        /// <summary>
        /// Calls the command proxy only for the OpenXHuntArenaPass action and returns false for any
        /// other action. A true result makes RunUpdate drop the message.
        /// </summary>
        private async Task<bool> CheckXHuntHidePaymentInApp(UserMessageModel inApps)
        {
            if (inApps.Data.Action != MessageAction.OpenXHuntArenaPass)
            {
                return false;
            }

            return await _commandProxy.Execute<bool, Evtero.Unit>("SM.XHunt", "CheckHidePayment", Evtero.Unit.Nothing);
        }

        /// <summary>
        /// Marks each InApp message as viewed through the local session hook only, without calling
        /// the API service. It does not clear the provider. Whether the cycle is marked as shown
        /// depends only on whether NewsFeed messages exist. The round cancel event is sent although
        /// no round start was sent on this path. The run then completes with ActionResult.Default.
        /// </summary>
        private void HandleInAppForNewUser()
        {
            var inApps = _inAppsProvider.GetInAppsByType(GetMessageType(ActionSource.InApp));

            var messagesToShow = _inAppsProvider.GetInAppsByType(MessageType.NewsFeed);

            foreach (var inApp in inApps)
            {
                UpdateCurrentSessionInApp(inApp);
            }

            Log.Warn(LogCategory.Feature, "Inapp showing canceled. User level = 1");

            if (messagesToShow.Length > 0)
            {
                SendInAppsShown();
            }


            _eventBusService.PublishSimple(
                "InApps",
                "InAppImpressionFinished");

            SendCancelEvents();
            Complete(ActionResult.Default);
        }

        /// <summary>
        /// The cycle is marked as shown before publishing. The second InAppsShown event carries the
        /// IsLoginInAppsShown value read after that mark.
        /// </summary>
        private void SendInAppsShown()
        {
            _inAppsSettings.MarkCycleShown();

            _eventBusService.PublishSimple(
                "InApps",
                "InAppsShown");

            _eventBusService.Publish("InApps",
                "InAppsShown",
                _inAppsSettings.IsLoginInAppsShown);
        }

        /// <summary>
        /// Virtual hook that updates only the provider's local viewed state. It runs on the
        /// new-user path and after the server-side viewed update.
        /// </summary>
        protected virtual void UpdateCurrentSessionInApp(UserMessageModel inApp)
        {
            _inAppsProvider.UpdateViewedInApp(inApp);
        }

        /// <summary>
        /// The request subscription and StateChanged are released here, but the pause and resume
        /// handlers stay attached until OnDispose. DisposeIfNotNull covers a stop that happens
        /// before OnStart made the subscription.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            _subscriptionRequest.DisposeIfNotNull();

            _inAppsProvider.StateChanged -= OnUserMessagesUpdated;
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            _game.Paused -= GameOnPaused;
            _game.Resumed -= GameOnResumed;
            _inAppsProvider.Clear();
        }

        /// <summary>
        /// Reports the round as cancelled using the round timer. It does not publish
        /// InAppImpressionFinished.
        /// </summary>
        private void SendCancelEvents()
        {
            Analytics.CreateEventBuilder(InAppEventsV2.InAppImpressionRoundEndEvent(InAppEventResult.Cancel))
                .ApplyFunnel("inapps")
                .ApplyTimer(InappRoundTimerTag)
                .BuildAndSend();
        }

        /// <summary>
        /// Any exception thrown while showing the popup or marking it viewed is logged, reported as
        /// Fail and followed by InAppImpressionFinished. In that case inAppResult stays null and
        /// HandleResult is skipped.
        /// </summary>
        private async Task ShowInAppPopup(UserMessageModel inApp, Stream stream, bool isLast)
        {
            InAppPopupResult inAppResult = null;

            try
            {
                var inAppPopupResult = await ShowInAppByContentType(inApp, stream);

                if (!IsControllerAlive)
                {
                    return;
                }

                // A null outcome, such as the default branch finding no matching processing
                // command, is replaced so the viewed update below still runs.
                if (inAppPopupResult == null)
                {
                    inAppPopupResult = new OperationResult<InAppPopupResult>();
                }

                await UpdateViewedInApp(inApp);

                if (!IsControllerAlive)
                {
                    return;
                }

                // Only a completed outcome provides a result for HandleResult. Any other outcome
                // ends the message without a result event.
                if (inAppPopupResult.IsCompleted)
                {
                    inAppResult = inAppPopupResult.Result;
                }
            }
            catch (Exception e)
            {
                Log.Error(LogCategory.Feature,
                    string.Format("Error while loading {0} inapp #{1} with action {2} : {3}", inApp.Data.Type, inApp.Id, inApp.Data.Action, inApp.ActionData), e);
                Analytics.CreateEventBuilder(InAppEventsV2.InAppImpressionResultEvent(inApp, InAppEventResult.Fail))
                    .ApplyFunnel("inapps")
                    .ApplyTimer(InappShowingTimerTag)
                    .BuildAndSend();
                
                _eventBusService.PublishSimple("InApps", "InAppImpressionFinished");
            }

            // Reached after a shown popup or a caught exception, but not after an early return for
            // a stopped controller.
            if (isLast)
            {
                Analytics.LogEvent(
                    Analytics.CreateEventBuilder(ES.Event("INAPPS_CLOSED"))
                        .ApplyFunnel("loading")
                        .ApplyTimer("loading")
                        .Build());
            }

            // When the controller has stopped or no completed result exists, nothing more is
            // reported for this message.
            if (!IsControllerAlive || inAppResult == null)
            {
                return;
            }

            await HandleResult(inApp, inAppResult);
        }

        /// <summary>
        /// ImageWithBundle and Video use the message's own view context when it is alive.
        /// VersionUpdate uses a child of the controller's context that is disposed after the popup.
        /// AlbumRecompletion and AlbumRestart hold a lock on the view context until their popup
        /// finishes. Poll passes no view context. Any other type is handed to the processing
        /// commands.
        /// </summary>
        private async Task<OperationResult<InAppPopupResult>> ShowInAppByContentType(UserMessageModel inApp, Stream stream)
        {
            OperationResult<InAppPopupResult> popupResult = null;
            switch (inApp.ContentType)
            {
                case MessageContentType.Image:
                    popupResult = await ShowImageInApp(inApp, stream);
                    break;
                case MessageContentType.ImageWithBundle:
                    popupResult = await this.CreateAndAddController<ImageInAppWithBundleController, InAppPopupResult>(_controllerFactory, OverlayFactory, controller =>
                    {
                        controller.SetData(inApp, stream);
                    }, viewContext: GetViewContext(inApp), cancellationToken: StopToken);
                    break;
                case MessageContentType.Poll:
                    popupResult = await this.CreateAndAddController<ChooseYourPromoInAppController, InAppPopupResult>(_controllerFactory, _overlayFactory, controller =>
                    {
                        controller.SetData(inApp, stream);
                    }, cancellationToken: StopToken);
                    break;
                case MessageContentType.Video:
                    var videoViewContext = GetViewContext(inApp);
                    popupResult = await this.CreateAndAddController<ShowVideoInAppController, InAppPopupResult>(_controllerFactory, _overlayFactory, controller =>
                    {
                        controller.SetData(inApp);
                    }, viewContext: videoViewContext, cancellationToken: StopToken);
                    break;
                case MessageContentType.VersionUpdate:
                    using (var viewContext = ViewContext.CreateChild(StopToken))
                    {
                        popupResult = await this.CreateAndAddController<ShowVersionUpdateInAppController, InAppPopupResult>(_controllerFactory, _overlayFactory, controller =>
                        {
                            controller.SetData(inApp);
                        }, viewContext: viewContext, cancellationToken: StopToken);
                    }
                    break;
                case MessageContentType.AlbumRecompletion:
                    using (var viewContext = await ViewContext.Lock(StopToken))
                    {
                        popupResult = await this.CreateAndAddController<ShowAlbumRecompletionInAppController, InAppPopupResult>(_controllerFactory, _overlayFactory,
                            viewContext: viewContext, cancellationToken: StopToken);
                    }
                    break;
                case MessageContentType.AlbumRestart:
                    using (var viewContext = await ViewContext.Lock(StopToken))
                    {
                        popupResult = await this.CreateAndAddController<RestartAlbumInAppController,
                            InAppPopupResult>(_controllerFactory, _overlayFactory, viewContext: viewContext, cancellationToken: StopToken);
                    }
                    break;
                default:
                    popupResult = await ProcessByContentTypes(inApp);
                    break;
            }
            return popupResult;
        }
        
        /// <summary>
        /// OpenAdventuresMap and GetUserInfoDetails get dedicated popups. Every other action uses
        /// InAppImagePopup, which gets no click action when the action is MessageAction.None. Only
        /// that default branch reports the user's selection through HandleMultipleCta.
        /// </summary>
        private async Task<OperationResult<InAppPopupResult>> ShowImageInApp(UserMessageModel inApp, Stream stream)
        {
            OperationResult<InAppPopupResult> popupResult;

            switch (inApp.Data.Action)
            {
                case MessageAction.OpenAdventuresMap:
                    var adventureInAppPopup = new OpenAdventureInAppPopup(_game, UIFactory, _webImageLoader, true, inApp.ActionData);

                    popupResult = await this.CreateAndAddController<ImageInAppController, InAppPopupResult>(_controllerFactory, OverlayFactory, controller =>
                    {
                        controller.SetData(inApp, stream, adventureInAppPopup);
                    }, cancellationToken: StopToken, viewContext: GetViewContext(inApp));

                    break;
                case MessageAction.GetUserInfoDetails:
                    popupResult = await this.CreateAndAddController<UserInfoDetailsInAppController, InAppPopupResult>(_controllerFactory, OverlayFactory, controller =>
                    {
                        controller.SetData(inApp, stream);
                    }, viewContext: GetViewContext(inApp), cancellationToken: StopToken);
                    break;
                default:
                    var hasClickAction = inApp.Data.Action != MessageAction.None;

                    var inAppPopup = new InAppImagePopup(_game, _uiFactory, _webImageLoader, hasClickAction);

                    popupResult = await this.CreateAndAddController<ImageInAppController, InAppPopupResult>(_controllerFactory, OverlayFactory, controller =>
                    {
                        controller.SetData(inApp, stream, inAppPopup);
                    }, viewContext: GetViewContext(inApp), cancellationToken: StopToken);

                    if (IsControllerAlive)
                    {
                        HandleMultipleCta(inApp, popupResult);
                    }

                    break;
            }
            return popupResult;
        }

        /// <summary>
        /// The selector index stays 0 unless the user took an action. In that case a command maps
        /// the touch rectangle and touch point to an index. For example, a popup closed without any
        /// action sends index 0 with the message id and action.
        /// </summary>
        private void HandleMultipleCta(UserMessageModel inApp, OperationResult<InAppPopupResult> popupResult)
        {
            int selectorIndex = 0;
            if (popupResult.Result.InAppUserAction != InAppUserAction.None)
            {
                selectorIndex = CommandFactory.Get<IDefineInAppActionByTouchAreaCommand>()
                    .Execute(inApp, popupResult.Result.TouchZoneRectangle, popupResult.Result.TouchPoint, false);
            }
            CommandFactory.Get<ISendInAppUserActionRequestCommand>().Execute(inApp.Id, selectorIndex, inApp.Data.Action);

            Log.Info(string.Format("User selected {0} item with action: {1}", selectorIndex, inApp.Data.Action));
        }

        /// <summary>
        /// Only the first command whose CanExecute accepts the content type runs, inside a locked
        /// view context. Its bool result becomes ExecuteAction or Fail. The method returns null if
        /// no command matches or if the controller stops before a match is found.
        /// </summary>
        private async Task<OperationResult<InAppPopupResult>> ProcessByContentTypes(UserMessageModel inApp)
        {
            OperationResult<InAppPopupResult> popupResult = null;
            foreach (var command in _processingCommands)
            {
                if (IsControllerAlive && command.CanExecute(inApp.ContentType))
                {
                    using (var viewContext = await ViewContext.Lock(StopToken))
                    {
                        popupResult = new OperationResult<InAppPopupResult>(await command.Execute(this, inApp, viewContext) ? InAppPopupResult.ExecuteAction : InAppPopupResult.Fail);
                    }
                    break;
                }
            }

            return popupResult;
        }

        /// <summary>
        /// Uses the message's own view context when it is set and still alive. Otherwise, including
        /// when inApp is null, it falls back to the controller's context.
        /// </summary>
        private IViewContext GetViewContext(UserMessageModel inApp)
        {
            return inApp?.ViewContext != null && inApp.ViewContext.IsAlive ? inApp.ViewContext : ViewContext;
        }

        /// <summary>
        /// The impression is reported as Success and InAppImpressionFinished is published before
        /// the outcome is examined, so this Success only means the popup was shown. The outcome
        /// then decides which action result event follows.
        /// </summary>
        private async Task HandleResult(UserMessageModel inApp, InAppPopupResult result)
        {
            Analytics.CreateEventBuilder(InAppEventsV2.InAppImpressionResultEvent(inApp, InAppEventResult.Success))
                .ApplyFunnel("inapps")
                .ApplyTimer(InappShowingTimerTag)
                .BuildAndSend();

            _eventBusService.PublishSimple("InApps", "InAppImpressionFinished");

            if (result.IsCompleted)
            {
                if (result.InAppUserAction == InAppUserAction.ExecuteAction)
                {
                    // The action result is sent only after the action has finished, so the showing
                    // timer includes the action's duration.
                    await ExecuteMessageAction(inApp);

                    Analytics.CreateEventBuilder(InAppEventsV2.InAppActionResultEvent(inApp, InAppEventResult.Success))
                        .ApplyFunnel(EsFunnelTag)
                        .ApplyTimer(InappShowingTimerTag)
                        .BuildAndSend();
                }
                else
                {
                    // Any completed outcome other than ExecuteAction is logged as a user Close and
                    // reported as a cancelled action.
                    Analytics.LogEvent(
                        Analytics.CreateEventBuilder(InAppEvents.InAppUserActionEvent(inApp, UserActionType.Close))
                            .ApplyFunnel(EsFunnelTag)
                            .Build());

                    Analytics.CreateEventBuilder(InAppEventsV2.InAppActionResultEvent(inApp, InAppEventResult.Cancel))
                        .ApplyFunnel(EsFunnelTag)
                        .ApplyTimer(InappShowingTimerTag)
                        .BuildAndSend();
                }
            }
            else
            {
                Analytics.LogEvent(
                    Analytics.CreateEventBuilder(InAppEvents.InAppImpressionFailEvent(inApp, _appSettings.LastConnectedNetworkStatus.Type))
                        .ApplyFunnel(EsFunnelTag)
                        .Build());

                Analytics.CreateEventBuilder(InAppEventsV2.InAppActionResultEvent(inApp, InAppEventResult.Fail))
                    .ApplyFunnel(EsFunnelTag)
                    .ApplyTimer(InappShowingTimerTag)
                    .BuildAndSend();

                // The error log includes the exception when the outcome carries one.
                if (result.Exception != null)
                {
                    Log.Error("Exception occured while popup is showing", result.Exception);
                }
                else
                {
                    Log.Error("Error occured while popup is showing");
                }
            }
        }

        /// <summary>
        /// The server is updated first. The local session state is updated only if the controller
        /// survived that call, so a stop during the request leaves the local state unchanged.
        /// </summary>
        private async Task UpdateViewedInApp(UserMessageModel inApp)
        {
            await _inAppApiService.UpdateViewedInApp(inApp.Id);

            if (!IsControllerAlive)
            {
                return;
            }

            UpdateCurrentSessionInApp(inApp);
        }

        private void GameOnPaused()
        {
            // Closes the reset event, so the next message in RunUpdate waits for a resume. A popup
            // that is already open is not affected.
            _manualResetEvent.Reset();
        }

        private void GameOnResumed()
        {
            // Reopens the reset event, letting a RunUpdate blocked by a pause continue with its
            // next message.
            _manualResetEvent.Set();
        }
    }
}
