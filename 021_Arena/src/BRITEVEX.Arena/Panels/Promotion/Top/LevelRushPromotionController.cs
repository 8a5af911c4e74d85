/*
 * Shows a Level Rush indication in the top panel, with the levels left and a countdown. The rush
 * state lives in _settings. Bus events set or clear its model, the CountDownTimer counts toward
 * its EndTime, and level-up events update the levels left or end the indication. Subscriptions are
 * made in OnStart and released in OnStop, and only OnDispose disposes the timer. Most handlers
 * publish the top panel update event, and ShowPromoBadges then draws from _settings.
 */
using System;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Utils;
using BRITEVEX.Analytics;
using BRITEVEX.LevelRush.API.Model;
using BRITEVEX.Promotions.Contracts.View;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Promotions.Model;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Panels.Promotion.Top
{
    public class LevelRushPromotionController : TopPanelPromotionControllerBase
    {
        private readonly IEventBusService _eventBusSubscriber;
        private readonly CountDownTimer _timer;
        private readonly Storage.LevelRushStateSettings _settings;
        private readonly BRITEVEX.Contracts.UserInfo.IUserInfoProvider _userInfoProvider;
        private readonly ScreenManager _screenManager;
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly IFeatureProvider _featureProvider;

        /// <summary>
        /// Bus subscriptions created in Subscribe and disposed together in OnStop.
        /// </summary>
        private IDisposable[] _subscriptions;
        /// <summary>
        /// Set when a rush arrives while none was active, so the next ShowPromoBadges plays the
        /// appearing animation once; ShowPromoBadges then clears it.
        /// </summary>
        private bool _isShowAnimation;

        private ILevelRushPromotionView LevelRushPromotionView
            => PropertyHolder.Get<ILevelRushPromotionView>();

        public LevelRushPromotionController(
            RenvatraAnalytics analytics, 
            GameSession gameSession,
            IEventBusService eventBusSubscriber,
            CountDownTimer timer, 
            Storage.LevelRushStateSettings settings, 
            BRITEVEX.Contracts.UserInfo.IUserInfoProvider userInfoProvider,
            ScreenManager screenManager,
            IEventBusPublisher eventBusPublisher,
            IFeatureProvider featureProvider) 
            : base(analytics, gameSession)
        {
            _eventBusSubscriber = eventBusSubscriber;
            _timer = timer;
            _settings = settings;
            _userInfoProvider = userInfoProvider;
            _screenManager = screenManager;
            _eventBusPublisher = eventBusPublisher;
            _featureProvider = featureProvider;
        }

        public override bool IsEnabled => _settings.IsEnabled;

        /// <summary>
        /// Reports fast initialization, which fits the empty OnInitialize below.
        /// </summary>
        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }


        /// <summary>
        /// A success event ends the indication the same way expiry does; its model is ignored.
        /// </summary>
        private void Subscribe()
        {
            _subscriptions = new IDisposable[]
            {
                _eventBusSubscriber.Subscribe<LevelRushModel>("LevelRushTopic",
                    "LevelRushShowPopupEvent", OnLevelRushUpdated),
                _eventBusSubscriber.SubscribeSimple("LevelRushTopic",
                    "LevelRushExpiredEvent", OnLevelRushEnded),
                _eventBusSubscriber.Subscribe<int>("SM.Machines:LevelUp",
                    "LevelUpStarted", HandleLevelUp),
                _eventBusSubscriber.Subscribe<LevelRushSuccessModel>("LevelRushTopic",
                    "LevelRushSuccessEvent", model => OnLevelRushEnded())
            };

            _screenManager.OrientationChanged += OnOrientationChanged;
            _timer.Tick += OnTimerTick;
            _timer.Expire += OnTimerExpire;

            LevelRushPromotionView.RushIndicationClicked += HandleRushIndicationClicked;
        }

        private void HandleRushIndicationClicked()
        {
            _eventBusSubscriber.PublishSimple("LevelRushTopic",
                "LevelRushIndicationClicked");
        }

        private void OnOrientationChanged(GameOrientation obj)
        {
            UpdatePromoIndication();
        }

        /// <summary>
        /// Hides the indication, drops the stored model and then requests a redraw. The redraw
        /// reads the cleared settings.
        /// </summary>
        private void DisableIndication()
        {
            HidePromoIndication();

            _settings.ClearModel();
            UpdatePromoIndication();
        }

        /// <summary>
        /// Expiry only hides and stops the timer; unlike DisableIndication it keeps the stored
        /// model.
        /// </summary>
        private void OnTimerExpire()
        {
            HidePromoIndication();
            _timer.Stop();
        }

        /// <summary>
        /// "hh" is the hours component without days. A remaining time of 1 day 2 hours therefore
        /// shows as "02:00:00".
        /// </summary>
        private void OnTimerTick(TimeSpan timeSpan)
        {
            LevelRushPromotionView.UpdateTimeLeft(timeSpan.ToString("hh\\:mm\\:ss"));
        }

        private void RestartTimer()
        {
            _timer.ResetAndStart(_settings.EndTime);
        }

        /// <summary>
        /// _isShowAnimation is taken before SetModel so it reflects whether a rush was active
        /// before this update.
        /// </summary>
        private void OnLevelRushUpdated(LevelRushModel model)
        {
            _isShowAnimation = !_settings.IsActive;
            _settings.SetModel(model);
            RestartTimer();
            UpdatePromoIndication();
        }

        private void UpdatePromoIndication()
        {
            _eventBusPublisher.PublishSimple("TopPanelPromotionEvents",
                "TopPanelPromotionEvents.Update");
        }

        private void OnLevelRushEnded()
        {
            DisableIndication();
        }

        /// <summary>
        /// Example: FinishLevel 50 at level 47 shows 3 levels left; reaching level 50 or beyond
        /// ends the indication.
        /// </summary>
        private void HandleLevelUp(int level)
        {
            if (_settings.IsActive)
            {
                var levelsToFinish = _settings.Model.Levels.FinishLevel - level;

                if (levelsToFinish > 0)
                {
                    LevelRushPromotionView.UpdateLevelsToFinish(levelsToFinish);
                }
                else
                {
                    DisableIndication();
                }
            }
        }

        /// <summary>
        /// The timer is restarted only when a rush is already stored. Readiness is published after
        /// subscribing so events that follow are handled.
        /// </summary>
        protected override void OnStart()
        {
            Subscribe();
            if (_settings.IsActive)
            {
                RestartTimer();
            }
            _eventBusPublisher.Publish("LevelRushTopic",
                "LevelRushPanelIndicationReady", true);
        }

        /// <summary>
        /// Announces that the indication is no longer ready before tearing down subscriptions and
        /// stopping the timer.
        /// </summary>
        protected override void OnStop()
        {
            _eventBusPublisher.Publish("LevelRushTopic",
                "LevelRushPanelIndicationReady", false);

            _subscriptions.DisposeAll();
            _screenManager.OrientationChanged -= OnOrientationChanged;
            _timer.Tick -= OnTimerTick;
            _timer.Expire -= OnTimerExpire;
            _timer.Stop();

            LevelRushPromotionView.RushIndicationClicked -= HandleRushIndicationClicked;
        }

        protected override void OnDispose()
        {
            _timer.Dispose();
        }

        /// <summary>
        /// The time text starts from ExpirationSec; later timer ticks overwrite it. Example: 5400
        /// seconds shows "01:30:00".
        /// </summary>
        public override bool ShowPromoBadges()
        {
            if (_settings.IsActive)
            {
                LevelRushPromotionView.UpdateLevelsToFinish(_settings.Model.Levels.FinishLevel - _userInfoProvider.UserLevel);
                LevelRushPromotionView.UpdateTimeLeft(TimeSpan.FromSeconds(_settings.Model.ExpirationSec).ToString("hh\\:mm\\:ss"));
                LevelRushPromotionView.ShowLevelRushIndication(_isShowAnimation);
                _isShowAnimation = false;
                
                return true;
            }
            
            // Without an active rush the indication is hidden and false is returned.
            ResetPromoIndication();
            return false;
        }

        public override void ShowPromoIndication()
        {
        }

        public override void ResetPromoIndication()
        {
            HidePromoIndication();
        }

        public override void HidePromoIndication()
        {
            LevelRushPromotionView.HideLevelRushIndication();
        }
    }
}
