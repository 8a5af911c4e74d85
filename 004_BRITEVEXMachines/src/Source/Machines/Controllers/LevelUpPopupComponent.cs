/*
 * Shows level-ups inside a slot game. One source is spin responses through HandleEvent and the
 * MakeRequest hook, used only when async level updates are off. The other is the user info
 * LevelChanged event. Both build a LevelUpPopupInfo and go through StartLevelUp. It waits on the
 * shared allower gate, publishes LevelUpStarted, refreshes the model, and then shows the popup or
 * notification. After that come the notification permission check, a machine-unlocked notice and
 * the payment page popup. When the state machine has a Stop state, entering Stop opens the gate
 * and BeginMakeRequest closes it. The coin gift reaches the balance once, through
 * _needUpdateBalance.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Utils;
using EventBus;
using JetBrains.Annotations;
using Evtero;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using BRITEVEX.LevelUp.API.Command;
using BRITEVEX.LevelUp.API.Model;
using BRITEVEX.Machines.Controllers.Popups;
using BRITEVEX.Machines.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.PersonalOffers.API.Service;
using BRITEVEX.Sharing.API.Model;
using SM.Segmentation.API;
using SM.Segmentation.API.Contracts;
using SM.Segmentation.API.Features;
using BRITEVEX.Trs.API.Contracts.Service;

namespace BRITEVEX.Machines.LevelUp
{
    public class LevelUpPopupComponent : SlotComponentBase, IEventHandler
    {
        readonly IFeatureProvider _featureProvider;
        readonly IGamesProvider _gamesProvider;
        readonly IControllerFactory _controllerContext;
        readonly IOverlayFactory _loadingOverlayFactory;
        readonly IUserInfoService _userInfoService;
        readonly ICommandFactory _commandFactory;
        readonly IBalanceUpdater _balanceUpdater;
        readonly MachinesEventAggregator _machinesEventAggregator;
        readonly IPersonalOffersService _personalOffersService;
        readonly ILoyaltyService _loyaltyService;
        readonly IAllowNotificationsTrigger _allowNotificationsTrigger;
        private readonly LevelUpPopupAllower _levelUpPopupAllower;
        private readonly LevelUpModelBuilder _levelUpModelBuilder;
        private readonly IEventBusService _eventBusService;
        /// <summary>
        /// Set when a level-up starts and cleared after the first balance adjustment, so the gift
        /// is applied at most once per level-up: either during the popup's balance animation or at
        /// the next request start.
        /// </summary>
        bool _needUpdateBalance;

        public LevelUpPopupComponent(IControllerFactory controllerContext, IOverlayFactory loadingOverlayFactory,
            IUserInfoService userInfoService, IFeatureProvider featureProvider, IGamesProvider gamesProvider,
            ICommandFactory commandFactory, IBalanceUpdater balanceUpdater, MachinesEventAggregator machinesEventAggregator,
            IPersonalOffersService personalOffersService, ILoyaltyService loyaltyService,
            IAllowNotificationsTrigger allowNotificationsTrigger, LevelUpPopupAllower levelUpPopupAllower, LevelUpModelBuilder levelUpModelBuilder, IEventBusService eventBusService)
        {
            _controllerContext = controllerContext;
            _loadingOverlayFactory = loadingOverlayFactory;
            _userInfoService = userInfoService;
            _featureProvider = featureProvider;
            _gamesProvider = gamesProvider;
            _commandFactory = commandFactory;
            _balanceUpdater = balanceUpdater;
            _machinesEventAggregator = machinesEventAggregator;
            _personalOffersService = personalOffersService;
            _loyaltyService = loyaltyService;
            _allowNotificationsTrigger = allowNotificationsTrigger;
            _levelUpPopupAllower = levelUpPopupAllower;
            _levelUpModelBuilder = levelUpModelBuilder;
            _eventBusService = eventBusService;
        }

        protected override void OnInitialize()
        {
            StateMachine.MakeRequest.ParamedEntered += MakeRequestOnParamEntered;
            StateMachine.BeginMakeRequest.ParamedEntering += BeginMakeRequestOnParamEntered;

            // Stop may be null. Without it, this component never opens or closes the gate, and
            // WaitForAllow follows whatever state the allower is in.
            if (StateMachine.Stop != null)
            {
                StateMachine.Stop.ParamedEntered += SyncLevelUp;
                StateMachine.BeginMakeRequest.ParamedEntering += EndSyncLevelUp;
            }

            _userInfoService.LevelChanged += OnLevelChanged;
        }

        private void SyncLevelUp(SpinResponseEx current, SpinResponseEx previous)
        {
            _levelUpPopupAllower.AllowShowing();
        }

        private void EndSyncLevelUp(SpinResponseEx current, SpinResponseEx previous)
        {
            _levelUpPopupAllower.DisallowShowing();
        }

        protected override void OnDispose()
        {
            StateMachine.MakeRequest.ParamedEntered -= MakeRequestOnParamEntered;
            StateMachine.BeginMakeRequest.ParamedEntering -= BeginMakeRequestOnParamEntered;
            if (StateMachine.Stop != null)
            {
                StateMachine.Stop.ParamedEntered -= SyncLevelUp;
                StateMachine.BeginMakeRequest.ParamedEntering -= EndSyncLevelUp;
            }

            _userInfoService.LevelChanged -= OnLevelChanged;
        }

        /// <summary>
        /// Spin-response path for the refresh side of a level-up; the popup itself comes through
        /// HandleEvent.
        /// </summary>
        async void MakeRequestOnParamEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            if (_userInfoService.IsAsyncLevelUpdatesEnabled)
                return;

            if (!_userInfoService.IsLevelUp(current))
                return;
            
            await RefreshInfoOnLevelUp(current.UserStatus.Level);
        }

        private async Task RefreshInfoOnLevelUp(int level)
        {
            // ConfigureAwait(false) lets the rest of the method resume off the original context.
            // The alive check stops a disposed controller from issuing the unlock download.
            await _loyaltyService.Update(true).ConfigureAwait(false);
            if(!IsControllerAlive)
                return;

            _commandFactory.Get<DownloadUnlockedGameCommand>().Execute(level, _loyaltyService.SocialStatus);
            await  _personalOffersService.ReloadActiveOffer().ConfigureAwait(false);
        }

        /// <summary>
        /// The user state is updated from the response only after StartLevelUp returns. In popup
        /// mode that includes all of HandleLevelUp; in notification mode it does not.
        /// </summary>
        public async Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            if (_userInfoService.IsAsyncLevelUpdatesEnabled || !_userInfoService.IsLevelUp(current))
                return;

            var levelUpInfo = new LevelUpPopupInfo
            {
                CoinsGift = current.LevelUpRewards.Coins,
                Level = current.UserStatus.Level,
                MaxBet = current.LevelUpRewards.MaxBet,
                ShareTokens = current.ShareTokens,
                ClubPoints = current.LevelUpRewards.ClubPoints
            };
            await StartLevelUp(levelUpInfo);

            _userInfoService.UpdateStateFromSpinResponse(current.UserStatus);
        }

        /// <summary>
        /// Async-update path: loyalty, unlocked games and offers are refreshed before the popup is
        /// started. MaxBet is not filled here.
        /// </summary>
        private async void OnLevelChanged(int level, LevelUpRewards rewards)
        {
            await RefreshInfoOnLevelUp(level);
            if (!IsControllerAlive)
                return;

            // A null or empty share token gives an empty token array rather than one entry with no
            // evidence.
            var shareTokens = string.IsNullOrEmpty(rewards.ShareToken)
                ? new NreShareToken[0]
                : new[] {new NreShareToken {evidenceToken = rewards.ShareToken, eventName = SharingEvent.OnLevelUp}};
            var levelUpInfo = new LevelUpPopupInfo
            {
                CoinsGift = rewards.Coins,
                Level = level,
                ShareTokens = new BRITEVEX.GameSharing.API.Model.ShareTokenProvider(shareTokens),
                ClubPoints = rewards.ClubPoints
            };
            await StartLevelUp(levelUpInfo);
        }

        /// <summary>
        /// Every await is followed by an alive check, because the controller can be disposed while
        /// it waits on the gate or on the model update.
        /// </summary>
        private async Task StartLevelUp(LevelUpPopupInfo levelUpInfo)
        {
            await _levelUpPopupAllower.WaitForAllow;
            if(!IsControllerAlive)
                return;

            _needUpdateBalance = true;
            _eventBusService.Publish("SM.Machines:LevelUp", "LevelUpStarted", levelUpInfo.Level);

            await _levelUpModelBuilder.UpdateLevelUpInfo(levelUpInfo, StopToken);
            if (!IsControllerAlive)
            {
                return;
            }

            // In notification mode, handling runs without being awaited, so the caller goes on
            // while the notification plays.
            var handlingTask = HandleLevelUp(levelUpInfo);
            if (!levelUpInfo.IsNotificationMode)
                await handlingTask;
        }

        /// <summary>
        /// Order: level-up display, then the optional notification permission prompt, then
        /// LevelUpShown, the unlock notice and the payment page popup. The finally block publishes
        /// LevelUpFinished once the try block is reached, even if a step throws or returns early.
        /// </summary>
        private async Task HandleLevelUp(LevelUpPopupInfo levelUpInfo)
        {
            await ShowLevelUp(levelUpInfo);
            if (IsControllerAlive && _allowNotificationsTrigger.IsAppropriateLevel(levelUpInfo.Level))
                await _allowNotificationsTrigger.CheckTrigger(this, AllowNotificationsSource.OnLevelUp, null);
            
            if (!IsControllerAlive)
            {
                return;
            }

            _machinesEventAggregator.LevelUpShown.Raise();
            try
            {
                await ShowMachineUnlockedNotificationIfNeed(levelUpInfo);
                if (!IsControllerAlive)
                {
                    return;
                }

                await _commandFactory.Get<IShowPaymentPageUpdatedPopupCommand>().Execute(this);
            }
            finally
            {
                _eventBusService.Publish("SM.Machines:LevelUp", "LevelUpFinished", levelUpInfo.Level);
            }
        }

        /// <summary>
        /// Notification mode first sends a bubbling event so the top panel plays its level-up
        /// animation, and waits for that event's Result. Only then does it fetch the notification
        /// command.
        /// </summary>
        public async Task ShowLevelUp(LevelUpPopupInfo levelUpInfo)
        {
            IShowLevelUpCommand command;
            if (levelUpInfo.IsNotificationMode)
            {
                var showLevelUpAnimationEvent = new ShowLevelUpAnimationOnTopPanel();
                DispatchBubblingEvent(showLevelUpAnimationEvent);
                await showLevelUpAnimationEvent.Result;
                if (!IsControllerAlive)
                    return;
                
                command = _commandFactory.Get<IShowLevelUpNotificationCommand>();
            }
            else
            {
                command = _commandFactory.Get<IShowLevelUpPopupCommand>();
            }

            if (command != null)
            {
                // The command is given a callback. It receives the balance animation duration and
                // credits the gift through UpdateBalance, which does nothing if the gift was
                // already applied.
                await command.Execute(this, levelUpInfo, _levelUpModelBuilder.GetPromotionData(levelUpInfo.Level), balanceAnimDuration => UpdateBalance(levelUpInfo.CoinsGift, balanceAnimDuration));
            }
        }

        /// <summary>
        /// Uses CurrentResponse, not the handler arguments. If the popup has not applied the gift
        /// yet, it is applied here with zero duration at the next request start.
        /// </summary>
        private void BeginMakeRequestOnParamEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            if (!_userInfoService.IsAsyncLevelUpdatesEnabled && CurrentResponse.LevelUpRewards != null)
            {
                UpdateBalance(CurrentResponse.LevelUpRewards.Coins, 0);
            }
        }

        /// <summary>
        /// Example: with coins 5000 and duration 2 while the flag is set, DecreaseDelta(5000, 2)
        /// runs and the flag clears, so a later call does nothing. Coins judged insignificant at a
        /// 0.01 tolerance leave the flag set.
        /// </summary>
        private void UpdateBalance(double coins, int duration)
        {
            if (_needUpdateBalance && !coins.IsInsignificant(0.01))
            {
                _balanceUpdater.DecreaseDelta(coins, duration);
                _needUpdateBalance = false;
            }
        }

        /// <summary>
        /// Only non-classic-room games unlocked at exactly the new level count; with none, nothing
        /// is shown. The feature flag picks between the notification controller and the popup, and
        /// only the popup is awaited.
        /// </summary>
        private async Task ShowMachineUnlockedNotificationIfNeed(LevelUpPopupInfo levelUpInfo)
        {
            var games = _gamesProvider.GamesRepository
                .FindByUnlockLevel(levelUpInfo.Level)
                .Where(g=>!g.IsClassicRoom)
                .ToArray();

            if (games.Length == 0)
                return;

            if (!IsControllerAlive)
                return;

            if (_featureProvider.IsSegmentIdEnabled(GameFeature.LevelUpMachineUnlocked))
            {
                AddMachineUnlockedNotificationController(games);
                return;
            }

            await this.CreateAndAddControllerWithScope<MachineUnlockedPopupController, Unit>(
                _controllerContext, _loadingOverlayFactory, Scope, c => c.Games = games.Select(BRITEVEX.Shared.Common.Model.GameModel.From).ToArray());
        }

        /// <summary>
        /// The notification controller is built with this component's scope, view context and
        /// canvas and added as a child. Its display is not awaited.
        /// </summary>
        private void AddMachineUnlockedNotificationController(GameModel[] games)
        {
            var controller = _controllerContext.CreateEx<MachineUnlockedNotificationController>(new MachineUnlockedNotificationController.Parameters(games), Scope)
                .WithContext(ViewContext)
                .WithCanvas(Canvas)
                .Build();
            AddController(controller);
        }
    }
}
