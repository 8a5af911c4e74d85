using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using JetBrains.Annotations;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.InApp.API.Common;
using SM.NewsFeed.API.Contracts;
using SM.Segmentation.API;
using UnityEngine.Scripting;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class NewsFeedIconController : BottomIconControllerBase
    {
        private readonly IEventBusService _eventBusService;
        private readonly IFeatureProvider _featureProvider;
        private readonly IUIFactory _uiFactory;
        private readonly ICommandFactory _commandFactory;
        private readonly IUserMessagesRepository _userMessagesRepository;
        private readonly NewsFeedIconSettings _iconSettings;
        private readonly TaskCompletionSource<bool> _inAppsTcs = new TaskCompletionSource<bool>();

        private NewsFeedIconView _icon;
        private NewsFeedIconReminderView _iconWithDimming;
        private IDisposable[] _subscriptions;
        private GameTimer _reminderAutoHideTimer;
        private Task _loadTask;
        private IViewContext _lockedContext;
        private readonly SemaphoreSlim                _showReminderSemaphore;

        public NewsFeedIconController
        (
            RenvatraAnalytics analytics,
            IEventBusService eventBusService,
            IFeatureProvider featureProvider,
            IUIFactory uiFactory,
            ICommandFactory commandFactory,
            IUserMessagesRepository userMessagesRepository,
            NewsFeedIconSettings iconSettings
        )
            : base(FeatureIcon.NewsFeed, analytics)
        {
            _eventBusService = eventBusService;
            _featureProvider = featureProvider;
            _uiFactory = uiFactory;
            _commandFactory = commandFactory;
            _userMessagesRepository = userMessagesRepository;
            _iconSettings = iconSettings;
            _showReminderSemaphore = new SemaphoreSlim(1);
        }

        private bool IsIconAlive => _icon != null && !_icon.IsDisposed;

        private bool IsFeatureAlive => _featureProvider.IsSegmentIdEnabled(GameFeature.NewsFeedFeature) &&
                                       _userMessagesRepository.NewsFeed.Length != 0;

        private int NewsFeedCount =>
            _userMessagesRepository.NewsFeed.Count(message => message.ViewCount == 0);

        protected override void OnInitialize()
        {
            /* ignored */
        }

        protected override void OnStart()
        {
            _featureProvider.FeatureUpdated += OnFeatureUpdated;
            _userMessagesRepository.UserMessagesUpdated += OnUserMessagesUpdated;
            _subscriptions = new IDisposable[]
            {
                _eventBusService.SubscribeSimple("NewsFeedTopic", "NewsFeedClosedEvent", OnCloseNewsFeedPopup),
                _eventBusService.Subscribe<bool>("InApps", "InAppsShown", isLogin => _inAppsTcs.TrySetResult(isLogin))
            };
            UpdateIconState();
        }

        protected override void OnStop()
        {
            _featureProvider.FeatureUpdated -= OnFeatureUpdated;
            _userMessagesRepository.UserMessagesUpdated -= OnUserMessagesUpdated;
            _subscriptions.DisposeAll();
        }

        private void HideAndDisposeReminder()
        {
            if (_iconWithDimming != null)
            {
                _iconWithDimming.HideReminderTooltip();
                _iconWithDimming.IconClicked -= OnIconWithReminderClick;
                _iconWithDimming.FadeClicked -= OnFadeClick;
                _iconWithDimming.Dispose();
            }

            if (_reminderAutoHideTimer != null)
            {
                _reminderAutoHideTimer.Stop();
                _reminderAutoHideTimer.Elapsed -= OnAutoHideTimerElapsed;
                _reminderAutoHideTimer = null;
            }

            ReleaseContext();
            _showReminderSemaphore.Release();
        }

        [Preserve]
        protected override void OnDispose()
        {
            DisposeAndHideIcon();
            HideAndDisposeReminder();
            ReleaseContext();
        }

        protected override void DoIconAction()
        {
            if (IsFeatureAlive)
            {
                _eventBusService.PublishSimple("NewsFeedTopic", "OpenNewsFeedEvent");
            }
        }

        private void OnFeatureUpdated()
        {
            UpdateIconState();
        }

        private void OnUserMessagesUpdated(IUserMessagesRepository repository)
        {
            _loadTask = LoadNewsFeedContent();
            UpdateIconState();
        }

        private void OnCloseNewsFeedPopup()
        {
            if (IsFeatureAlive && IsIconAlive)
            {
                ShowIconNewMessages();
            }
        }

        private async void TryShowTooltipReminder()
        {
            if (!_iconSettings.CanShowTooltipReminder())
            {
                return;
            }

            if (_showReminderSemaphore.CurrentCount == 0)
            {
                return;
            }

            await _showReminderSemaphore.WaitAsync();
            WaitForDailyTreatCalendar()
                .Then(_ => ViewContext.Lock(StopToken), StopToken)
                .Then(CreateTooltipReminder, StopToken)
                .Then(ShowTooltipReminder, StopToken);
        }

        private void ReleaseContext()
        {
            _lockedContext.DisposeIfNotNull();
        }

        private async Task<Unit> WaitForDailyTreatCalendar()
        {
            await _eventBusService.PublishSimpleRequestSafe("SM.MyDailyTreat", "WaitUntilCalendarShown", StopToken);
            return Unit.Nothing;
        }

        private Task<NewsFeedIconReminderView> CreateTooltipReminder(IViewContext context)
        {
            _lockedContext = context;
            return _uiFactory.CreateAndInitializeAsync<NewsFeedIconReminderView>(StopToken);
        }

        private void ShowTooltipReminder(NewsFeedIconReminderView icon)
        {
            _iconWithDimming = icon;

            _iconSettings.IncreaseTooltipAppearanceCounter();

            _iconWithDimming.ShowNewMessages(NewsFeedCount);
            _iconWithDimming.ShowReminderTooltip(ViewContext.View, _icon);
            _iconWithDimming.IconClicked += OnIconWithReminderClick;
            _iconWithDimming.FadeClicked += OnFadeClick;
            _reminderAutoHideTimer = new GameTimer(NewsFeedIconSettings.TooltipAutoHideInterval, GameTimer.TimerMode.Once);
            _reminderAutoHideTimer.Elapsed += OnAutoHideTimerElapsed;
            _reminderAutoHideTimer.Start();
        }

        private void OnFadeClick()
        {
            HideAndDisposeReminder();
        }

        private void OnIconWithReminderClick()
        {
            HideAndDisposeReminder();
            OnIconClick();
        }

        private void OnAutoHideTimerElapsed()
        {
            HideAndDisposeReminder();
        }

        private void UpdateIconState()
        {
            if (IsFeatureAlive)
            {
                _loadTask = _loadTask ?? LoadNewsFeedContent();
                Observable.FromAsync(TryCreateAndAddIcon)
                    .Then(ProcessIcon, StopToken)
                    .ThenIf(isReady => isReady, EnsureFirstInApp, false, StopToken)
                    .Then(TryActivateIcon, StopToken);
            }
            else
            {
                DisposeAndHideIcon();
                DispatchFeatureNotAvailable(this);
            }
        }

        private async Task<bool> ProcessIcon(bool isReady)
        {
            await _loadTask;
            return isReady;
        }

        private async Task<bool> TryCreateAndAddIcon()
        {
            if (IsIconAlive)
            {
                return true;
            }
            
            _icon = await _uiFactory.CreateAndInitializeAsync<NewsFeedIconView>(StopToken);
            if (!IsControllerAlive || !IsIconAlive)
            {
                DispatchFeatureNotAvailable(this);
                return false;
            }

            DispatchFeatureAvailable(this, _icon);
            return true;
        }

        private Task LoadNewsFeedContent()
        {
            return _commandFactory.Get<INewsFeedRunBackgroundImagesLoadingCommand>().Execute();
        }

        private Task<bool> EnsureFirstInApp()
        {
            return _commandFactory.Get<INewsFeedEnsureFirstInAppCommand>().Execute(StopToken);
        }

        private void TryActivateIcon(bool isSuccess)
        {
            if (isSuccess)
            {
                SubscribeOnClicks();
                ShowIconNewMessages();
                _inAppsTcs.Task.Then(isLogin =>
                {
                    if (!isLogin)
                    {
                        TryShowTooltipReminder();
                    }
                }, StopToken);
            }
            else
            {
                DispatchFeatureNotAvailable(this);
                DisposeAndHideIcon();
            }
        }

        private void SubscribeOnClicks()
        {
            UnSubscribeFromClicks();
            _icon.IconClicked += OnIconClick;
        }

        private void UnSubscribeFromClicks()
        {
            _icon.IconClicked -= OnIconClick;
        }

        private void ShowIconNewMessages()
        {
            _icon.ShowNewMessages(NewsFeedCount);
            if (_iconWithDimming != null)
            {
                _iconWithDimming.ShowNewMessages(NewsFeedCount);
            }
        }

        private void DisposeAndHideIcon()
        {
            if (IsIconAlive)
            {
                UnSubscribeFromClicks();
                _icon.Dispose();
            }
        }
    }
}
