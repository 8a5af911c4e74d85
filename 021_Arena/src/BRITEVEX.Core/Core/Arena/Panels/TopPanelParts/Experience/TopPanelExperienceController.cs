/*
 * Drives the experience bar in the top panel, animating it toward the user's current level and
 * progress whenever the user-info service reports a change. Progress updates pass through a
 * semaphore created with a count of 1 and wait for the level-up popup allower before animating.
 * Event-bus subscriptions track whether a spin or level-up is running, so XP-bar clicks are
 * ignored during them. The end of a spin also forces a catch-up update if no progress change
 * arrived during it. OnStart wires the handlers and draws the bar at once without animation,
 * OnStop unhooks the click and progress handlers, and OnDispose releases the bus subscriptions and
 * the animator.
 */
using System;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using Nito.AsyncEx;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Semaphore;
using SYDENOR.Common.UI.Progress;
using SYDENOR.Common.Utils;
using BRITEVEX.Arena.Panels.UI.Facelift;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.EventBusExtensions.Slots;
using BRITEVEX.Machines.LevelUp;

namespace BRITEVEX.Arena.Panels.TopPanelParts.Experience
{
    public class TopPanelExperienceController : ControllerBase
    {
        /// <summary>
        /// Duration of each animation leg; a level-up plays two legs, about 2500 ms in total.
        /// </summary>
        private const int XpUpdateTimeMs = 1250;

        private readonly FaceliftTopPanel _xpProgress;
        private readonly IUserInfoService _userInfoService;
        private readonly ILevelUpPopupAllower _levelUpPopupAllower;
        private readonly IEventBusService _eventBusService;

        private readonly AsyncSemaphore _semaphore = new AsyncSemaphore(1);

        /// <summary>
        /// Built in OnInitialize; LastValue is the starting point of the next animation.
        /// </summary>
        private ProgressAnimatorAsync _experienceAnimator;

        /// <summary>
        /// Level shown on the bar; it moves up only inside AnimateProgressChange, after the fill to
        /// full.
        /// </summary>
        private int _currentLevel;
        private IDisposable[] _subscriptions;
        private bool _hasActiveSpin;
        private bool _hasLevelUp;
        /// <summary>
        /// Set when progress is processed and cleared when a spin starts, so a spin ending without
        /// any progress event still triggers one update.
        /// </summary>
        private bool _progressReceivedSinceLastSpin;

        public TopPanelExperienceController(FaceliftTopPanel xpProgress,
            IEventBusService eventBusService,
            IUserInfoService userInfoService, 
            ILevelUpPopupAllower levelUpPopupAllower)
        {
            _xpProgress = xpProgress;
            _eventBusService = eventBusService;
            _userInfoService = userInfoService;
            _levelUpPopupAllower = levelUpPopupAllower;
        }

        protected override void OnInitialize()
        {
            _experienceAnimator = new ProgressAnimatorAsync(
                _xpProgress.FramePulse,
                _userInfoService.Progress,
                InvalidateProgressInfo,
                _xpProgress.ShowUpdatingAnimation,
                _xpProgress.StopUpdatingAnimation);
        }
        
        private void SubscribeForSyncEvents()
        {
            Action spinStarted = () =>
            {
                _hasActiveSpin = true;
                _progressReceivedSinceLastSpin = false;
            };
            
            _subscriptions = new[]
            {
                _eventBusService.SubscribeSimple("SM.Machines:MachinesActivity", "SpinStarted", spinStarted),
                _eventBusService.Subscribe<SlotActivityContext>(
                    "SM.Machines:SlotActivities",
                    "SlotActivitiesUpdated", OnSlotActivitiesUpdated),
                _eventBusService.Subscribe<int>("SM.Machines:LevelUp", "LevelUpStarted",
                    _ => _hasLevelUp = true),
                _eventBusService.Subscribe<int>("SM.Machines:LevelUp", "LevelUpFinished",
                    _ => _hasLevelUp = false)
            };
        }

        private void OnSlotActivitiesUpdated(SlotActivityContext context)
        {
            // Only the state with no slot activity counts as the spin having ended.
            if (context.NoSlotActivity)
            {
                _hasActiveSpin = false;
                if (!_progressReceivedSinceLastSpin)
                {
                    OnProgressChanged();
                }
            }
        }

        private void InvalidateProgressInfo(double current)
        {
            // Called by the animator on each step, and once directly from OnStart to draw the
            // starting state.
            _xpProgress.UpdateProgressInfo((float) current, _currentLevel);
        }
        
        private void OnProgressChanged()
        {
            _progressReceivedSinceLastSpin = true;
            // The level and progress are read when the queued work runs, not when the event fires.
            _semaphore.ExecuteConcurrently(
                () => ProcessProgressChange(_userInfoService.UserLevel, _userInfoService.Progress),
                StopToken);
        }

        private async Task ProcessProgressChange(int level, float progress)
        {
            // Holds back the animation while the level-up popup allower is not ready; the alive
            // check afterwards drops the work if the controller stopped during the wait.
            await _levelUpPopupAllower.WaitForAllow;
            if (!IsControllerAlive)
            {
                return;
            }
            
            await AnimateProgressChange(level, progress);
        }

        private async Task AnimateProgressChange(int level, float progress)
        {
            double from = _experienceAnimator.LastValue;

            // Example: shown level 5 at 0.8, new level 6 at 0.3; the bar fills 0.8 to 1, resets to
            // 0, then animates 0 to 0.3. If the new progress is within 0.01 of 1, the fill to 1 is
            // skipped and only 0 to progress plays.
            if (_currentLevel < level)
            {
                if (!progress.IsEqual(1f, 0.01f))
                {
                    await _experienceAnimator.Animate(from, 1f, XpUpdateTimeMs);
                }
                from = 0;
                _currentLevel = level;
            }

            if (!IsControllerAlive)
            {
                return;
            }

            await _experienceAnimator.Animate(from, progress, XpUpdateTimeMs);
        }

        protected override void OnStart()
        {
            SubscribeForSyncEvents();
            _xpProgress.XpBarClicked += OnXpClick;
            SubscribeForProgressUpdates();
            // The level and progress are set directly here, so the first change after start
            // animates from the current values.
            _currentLevel = _userInfoService.UserLevel;
            InvalidateProgressInfo(_userInfoService.Progress);
        }

        private void SubscribeForProgressUpdates()
        {
            // Removing the handler first keeps it from being attached twice when this is called
            // again after a refresh.
            UnsubscribeFromProgressUpdates();
            _userInfoService.ProgressChanged += OnProgressChanged;
        }

        private void UnsubscribeFromProgressUpdates()
        {
            _userInfoService.ProgressChanged -= OnProgressChanged;
        }

        protected override void OnStop()
        {
            _xpProgress.XpBarClicked -= OnXpClick;
            UnsubscribeFromProgressUpdates();
        }

        protected override void OnDispose()
        {
            _subscriptions.DisposeAll();
            _experienceAnimator.DisposeIfNotNull();
        }
        
        private void OnXpClick()
        {
            // Clicks during a spin or a level-up animation do nothing, including the published
            // click event.
            if (_hasActiveSpin || _hasLevelUp)
            {
                return;
            }

            RunXpInfoUpdate();

            _eventBusService.PublishSimple("SM.Arena:TopPanel", "TopPanelXpClicked");
        }

        private async void RunXpInfoUpdate()
        {
            // Progress-change handling is off while the refresh is pending and comes back only if
            // the controller is still alive; a failed refresh is logged and does not propagate out
            // of this async void method.
            UnsubscribeFromProgressUpdates();
            try
            {
                await _userInfoService.Refresh();
            }
            catch (Exception e)
            {
                Log.Warn("Unable to refresh user info on xp click", e);
            }
            if (IsControllerAlive)
            {
                SubscribeForProgressUpdates();
            }
        }
    }
}
