/*
 * Holds back in-app message refreshes while the player is spinning, and refreshes them once a
 * configured idle period passes. A spin-start event sets the spinning flag and stops the idle
 * timer. Each activity update clears that flag and records whether slot activity is present. When
 * either value changed, the update stops or starts the timer and may refresh messages. The timer's
 * Elapsed handler marks the user idle and refreshes. Messages for this game's slot trigger are
 * pulled at most once per instance, when the controller starts. Messages with a forced event type
 * are refreshed even during a spin.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Utils;
using DynamicConfig;
using EventBus;
using EventBus.Extensions;
using JetBrains.Annotations;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.Network;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.EventBusExtensions;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.EventBusExtensions.Slots;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Interfaces;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.InApp;
using BRITEVEX.Shared.InApp.Providers;
using BRITEVEX.Shared.UserMessages;

namespace BRITEVEX.Machines.InApps
{
    public class SlotInAppMessageController : InAppMessageController
    {
        private readonly IEventBusSubscriber _eventBusSubscriber;
        private readonly GameTimer _userLastSpinCheckerTimer;
        private readonly int _gameId;
        private bool _isSpinning;
        private bool _isSlotActivityPresent;
        private bool _isSpecificMessagesPulled;
        private IDisposable[] _subscriptions;
        private readonly IUserMessagesRepository _userMessagesRepository;

        public SlotInAppMessageController(int gameId ,[NotNull] Game game, UIFactory uiFactory, IOverlayFactory overlayFactory, IInAppApiService inAppApiService,
                                          WebImageLoader webImageLoader, RenvatraAnalytics analytics, InAppsProvider inAppsProvider,
                                          InAppsSettings inAppsSettings, ICommandFactory commandFactory, InAppExpirationMonitor inAppExpirationMonitor,
                                          IControllerFactory controllerFactory, IDynamicConfig dynamicConfig, IEventBusSubscriber  eventBusSubscriber,
                                          IEventBusPublisher eventBusPublisher, IUserMessagesRepository userMessagesRepository, IAppSettings appSettings, [NotNull]IInAppContentProcessingCommand[] processingCommands,
                                          GenericCommandProxy genericCommandProxy)
            : base(game, uiFactory, overlayFactory, inAppApiService, webImageLoader, analytics, inAppsProvider, inAppsSettings, commandFactory, inAppExpirationMonitor, controllerFactory, eventBusPublisher, appSettings, processingCommands, genericCommandProxy)
        {
            _gameId = gameId;
            // The config value is in seconds and is turned into milliseconds before it reaches the
            // timer; for example, 5 becomes 5000.
            var timeNotToInterruptUserFromSpin = dynamicConfig.Get<int>("in_apps:time_not_to_interrupt_user_from_spin_sec") * 1000;
            _userLastSpinCheckerTimer = new GameTimer(0, timeNotToInterruptUserFromSpin);
            _eventBusSubscriber = eventBusSubscriber;
            _userMessagesRepository = userMessagesRepository;
        }

        /// <summary>
        /// If any message in the repository has one of these event types,
        /// UpdateMessagesIfThereNoSpin refreshes messages even while a spin is running.
        /// </summary>
        static readonly InAppEventType[] ForcedInAppEventTypes = new []{ InAppEventType.EnterAmount };

        /// <summary>
        /// The idle timer fired with no new activity since it was started. The user is marked idle,
        /// and the timer is stopped and rewound so it cannot fire again until RunTimer. Messages
        /// are then refreshed unconditionally.
        /// </summary>
        async void OnTick()
        {
            IsUserActivelyPlaying = false;
            ResetTimer();
            await this.StartMessagesUpdate();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Both subscriptions listen on the slot activities channel. They are kept in an array
            // so that OnDispose can release them together.
            _subscriptions = new[]
                {
                    _eventBusSubscriber.SubscribeSimple(EventBusConstants.SlotActivitiesChannelId, ChanelMethods.SlotActivitiesStarted, OnSpinStared),
                    _eventBusSubscriber.Subscribe<SlotActivityContext>(EventBusConstants.SlotActivitiesChannelId, 
                                                                                ChanelMethods.UpdateSlotActivitiesEvent, 
                                                                                ProcessSlotActivity)
                };
        }


        /// <summary>
        /// Marks the user as actively playing and cancels any idle countdown. The next activity
        /// update clears _isSpinning again.
        /// </summary>
        private void OnSpinStared()
        {
            _isSpinning = true;
            IsUserActivelyPlaying = true;
            ResetTimer();
        }

        /// <summary>
        /// The tick handler is attached only after the user-message pull finishes. Until then, an
        /// Elapsed event from the timer cannot refresh messages.
        /// </summary>
        protected override async void OnStart()
        {
            base.OnStart();
            await PullUserMessages();
            _userLastSpinCheckerTimer.Elapsed += OnTick;
        }

        /// <summary>
        /// The flag is set before the command runs, so a second call, even one made while the first
        /// pull is still running, returns an already completed task.
        /// </summary>
        private Task PullUserMessages()
        {
            if (_isSpecificMessagesPulled)
                return TaskUtils.CompletedTask;

            _isSpecificMessagesPulled = true;
            return CommandFactory.Get<IPullUserMessagesForSpecifiedTriggerCommand>().Execute(InAppEventType.Slot, _gameId.ToString());
        }

        /// <summary>
        /// The handler is detached here and attached again in OnStart, so a stop followed by a
        /// start leaves one subscription.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            ResetTimer();
            _userLastSpinCheckerTimer.Elapsed -= OnTick;
        }

        protected override void OnDispose()
        {
            _subscriptions.DisposeAll();
            base.OnDispose();
        }

        /// <summary>
        /// Every activity update clears _isSpinning, whatever it held before. Example: spinning is
        /// true and activity is false, and an update arrives with NoSlotActivity true. Spinning
        /// flips to false, so state changed, the idle timer starts and messages refresh. An update
        /// that changes neither value does nothing, so repeated identical updates do not restart
        /// the timer.
        /// </summary>
        async void ProcessSlotActivity(SlotActivityContext context)
        {
            bool previousSlotActivityCheckResult = _isSlotActivityPresent;
            bool previousSpinCheckResult = _isSpinning;
            _isSlotActivityPresent = !context.NoSlotActivity;
            _isSpinning = false;

            if (previousSpinCheckResult != _isSpinning || previousSlotActivityCheckResult != _isSlotActivityPresent)
            {
                UpdateUserLastActivityTimer();
                await UpdateMessagesIfThereNoSpin();
            }
        }

        /// <summary>
        /// When called from ProcessSlotActivity, _isSpinning has just been cleared, so slot
        /// activity alone decides between stopping the timer and running it.
        /// </summary>
        private void UpdateUserLastActivityTimer()
        {
            if (_isSpinning || _isSlotActivityPresent)
            {
                IsUserActivelyPlaying = true;
                ResetTimer();
            }
            else
            {
                RunTimer();
            }
        }

        private void RunTimer()
        {
            _userLastSpinCheckerTimer.Start();
        }

        /// <summary>
        /// The timer is stopped and then reset, so the next Start counts the full idle period
        /// again.
        /// </summary>
        private void ResetTimer()
        {
            _userLastSpinCheckerTimer.Stop();
            _userLastSpinCheckerTimer.Reset();
        }

        /// <summary>
        /// Repository changes are handled through the same spin check as activity changes.
        /// </summary>
        protected override async void OnUserMessagesUpdated()
        {
            await UpdateMessagesIfThereNoSpin();
        }

        /// <summary>
        /// While spinning, and with no forced message present, no refresh happens. A later timer
        /// tick or activity change picks the messages up.
        /// </summary>
        private Task UpdateMessagesIfThereNoSpin()
        {
            bool hasForcedInAppEventTypes = HasForcedInAppEventTypes();
            if (!_isSpinning || hasForcedInAppEventTypes)
                return this.StartMessagesUpdate();

            return TaskUtils.CompletedTask;
        }

        private bool HasForcedInAppEventTypes()
        {
            // Each message's EventType is cast to InAppEventType. True as soon as any one message
            // matches a forced type.
            return _userMessagesRepository.InApps.Any(inApp => ForcedInAppEventTypes.Contains((InAppEventType)inApp.EventType));
        }
    }
}
