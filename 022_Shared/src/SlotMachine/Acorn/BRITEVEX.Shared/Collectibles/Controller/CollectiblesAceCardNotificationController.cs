/*
 * Turns level-up events into queued in-game notifications for users in one segment. OnInitialize
 * subscribes OnLevelUp to LevelUpFinished on the SM.Machines:LevelUp bus, which passes the new
 * level as an int. Each event first runs the segment-ids command for
 * GameFeature.CollectiblesNotification and continues only on a non-empty answer while the
 * controller is alive. It then reads a level interval from dynamic config and queues a
 * CollectiblesAceCard notification titled with the next multiple of that interval. OnDispose
 * releases the subscription.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Core;
using DynamicConfig;
using EventBus;
using Evtero.Ext;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.InGameNotifications.API.Model;
using SM.Segmentation.API;
using SM.Segmentation.API.Commands;

namespace BRITEVEX.Shared.Collectibles.Controller
{
    using UIFactory = SYDENOR.Common.View.UIFactory;
    public class CollectiblesAceCardNotificationController :
        SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase, ICommandFactoryAware
    {
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(CollectiblesAceCardNotificationController));

        private readonly ICommandFactory _commandFactory;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly IInGameNotificationsRepositoryProducer _inGameNotificationsRepositoryProducer;
        private readonly IEventBusSubscriber _eventBusSubscriber;

        /// <summary>
        /// Subscription handle from OnInitialize; null until then, and disposed in OnDispose so no
        /// more level-ups reach OnLevelUp.
        /// </summary>
        private IDisposable _levelUpSubscription;

        public CollectiblesAceCardNotificationController(
            UIFactory uiFactory,
            IOverlayFactory overlayFactory,
            ICommandFactory commandFactory,
            IDynamicConfig dynamicConfig,
            IInGameNotificationsRepositoryProducer inGameNotificationsRepositoryProducer,
            IEventBusSubscriber eventBusSubscriber)
            : base(uiFactory, overlayFactory)
        {
            _commandFactory = commandFactory;
            _dynamicConfig = dynamicConfig;
            _inGameNotificationsRepositoryProducer = inGameNotificationsRepositoryProducer;
            _eventBusSubscriber = eventBusSubscriber;
        }

        protected override void OnInitialize()
        {
            _levelUpSubscription = _eventBusSubscriber.Subscribe<int>("SM.Machines:LevelUp", "LevelUpFinished", OnLevelUp);
        }

        /// <summary>
        /// The await can finish after the controller was disposed, so liveness is checked again
        /// here before config is read or a notification is queued.
        /// </summary>
        private async void OnLevelUp(int level)
        {
            if (!(await CheckDoWeNeedToShowNotification()) || !IsControllerAlive) {
                return;
            }

            var everyXlevelsConfigValue = _dynamicConfig.Get<long>("collectibles:ace_card_every_x_levels");

            // A zero interval would make the division below throw DivideByZeroException, so it is
            // logged and the event dropped.
            if (everyXlevelsConfigValue == 0) {
                Log.Error("collectibles:ace_card_every_x_levels is 0!");
                return;
            }

            // Integer division rounds down, giving the smallest multiple strictly above level:
            // level 37 with interval 10 gives (3 + 1) * 10 = 40, while level 40 gives 50, not 40.
            var levelForNotification = (level / everyXlevelsConfigValue + 1) * everyXlevelsConfigValue;

            _inGameNotificationsRepositoryProducer.AddToQueue(new InGameNotificationModel
            {
                    Title = levelForNotification.ToCommaSeparatedString(),
                    Type = InGameNotificationType.CollectiblesAceCard
                }
            );
        }

        /// <summary>
        /// True only when the command yields a non-null, non-empty id list and the controller is
        /// still alive; an AppException is logged and counts as false.
        /// </summary>
        private async Task<bool> CheckDoWeNeedToShowNotification()
        {
            try {
                var result = await _commandFactory
                        .Get<IGetSegmentIdsCommand>()
                        .Execute(new[] { GameFeature.CollectiblesNotification })
                    ;

                if (!IsControllerAlive) {
                    return false;
                }

                return result != null && result.Any();
            } catch (AppException ex) {
                Log.Error("Failed to get collectibles notification segment", ex);
                return false;
            }
        }

        protected override void OnStart() { }

        protected override void OnStop() { }

        protected override void OnDispose()
        {
            _levelUpSubscription.DisposeIfNotNull();
        }

        public ICommandFactory CommandFactory { get { return _commandFactory; } }
    }
}
