/*
 * Reacts to spins that raise the player's level. When the state machine enters its request state
 * for such a spin, it starts fetching mega-bonus settings. When the spin event reaches
 * HandleEvent, it awaits that fetch behind a loading overlay and shows the level-up popup. It then
 * runs the registration reminder, the classic-room unlock popup and the new-machine popup in turn.
 * The popup command calls back into UpdateUserInfo to copy the new status into the session and
 * animate the balance.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using SYDENOR.Common;
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Controllers.Popups;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI.Popups.RegistrationInfo;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Api.ClassicRoom;
using BRITEVEX.Shared.Api.Reward;
using BRITEVEX.Shared.ClassicRoom.Views;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.LevelUp;
using BRITEVEX.Shared.LevelUp.MegaBonus;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Panels;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.API.EventStreaming;
using BRITEVEX.Shared.ClassicRoom;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.Infra;
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.Features;
using BRITEVEX.Shared.BottomPanel;
using BRITEVEX.Shared.BottomPanel.Tutorial;



namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
    public class LevelUpPopupComponent : SlotComponentBase, IEventHandler
    {
        private readonly GameSession _gameSession;
        private readonly SessionEventAggregator _eventAggregator;
        private readonly RenvatraAnalytics _renvatraAnalytics;
        private readonly ControllerFactory _controllerContext;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly TrsService _trsService;
        private readonly UIFactory _uiFactory;
        private readonly CommandFactory _commandFactory;
        private readonly BalanceUpdater _balanceUpdater;
        private readonly BonusApi _bonusApi;
        private readonly ExecutionStrategies _executionStrategies;
        /// <summary>
        /// Set by the request-state handler and awaited by HandleEvent, so HandleEvent relies on
        /// that handler having already run for the same level-up spin; it is replaced on each
        /// level-up and never cleared.
        /// </summary>
        private Task<MegaBonusValuesResponse> _megaBonusInfoTask;

        public LevelUpPopupComponent(SessionEventAggregator eventAggregator, RenvatraAnalytics renvatraAnalytics, ControllerFactory controllerContext, IOverlayFactory loadingOverlayFactory, GameSession gameSession, TrsService trsService, UIFactory uiFactory, CommandFactory commandFactory, BalanceUpdater balanceUpdater, BonusApi bonusApi, ExecutionStrategies executionStrategies)
        {
            _eventAggregator = eventAggregator;
            _renvatraAnalytics = renvatraAnalytics;
            _controllerContext = controllerContext;
            _loadingOverlayFactory = loadingOverlayFactory;
            _trsService = trsService;
            _gameSession = gameSession;
            _uiFactory = uiFactory;
            _commandFactory = commandFactory;
            _balanceUpdater = balanceUpdater;
            _bonusApi = bonusApi;
            _executionStrategies = executionStrategies;
        }

        protected override void OnInitialize()
        {
            StateMachine.MakeRequest.ParamedEntered += MakeRequestOnParamedEntered;
        }

        protected override void OnDispose()
        {
            StateMachine.MakeRequest.ParamedEntered -= MakeRequestOnParamedEntered;
        }

        /// <summary>
        /// Starts the settings fetch ahead of HandleEvent and stores the running task, using the
        /// same IsLevelUp check so both handlers agree on which spins qualify.
        /// </summary>
        void MakeRequestOnParamedEntered( SpinResponseEx current, SpinResponseEx previous )
        {
            if ( !_gameSession.IsLevelUp( current ) ) return;

            _megaBonusInfoTask = Exec.AsyncBlock( async () =>
            {
                var settings = await _bonusApi.GetBonusSettings( BonusType.MegaBonus );
                // Yields null when the returned settings have no MegaBonus entry, and HandleEvent
                // then falls back to the spin's own reward value.
                return settings.ContainsKey( BonusType.MegaBonus ) ? settings[ BonusType.MegaBonus ] : null;
            } ).With( func => _executionStrategies.IgnoreException<AppException, MegaBonusValuesResponse>( func ) ).Build();
        }

        public async Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            if ( !_gameSession.IsLevelUp( current ) ) return;

            MegaBonusValuesResponse megaBonusSettings;

            // The overlay covers only the wait for the settings task, and its disposal runs even
            // if the await throws.
            using ( _loadingOverlayFactory.Show( ViewContext ) )
            {
                megaBonusSettings = await _megaBonusInfoTask;
            }

            // MaxMegaBonus prefers the fetched totalMaxMegaBonusValue and uses the spin's reward
            // value on null; TrsPoints is forced to 0 while the TRS service is disabled.
            var levelUpPopupInfo = new LevelUpPopupInfo
            {
                CoinsGift = current.LevelUpRewards.Coins,
                Level = current.UserStatus.Level,
                MaxBet = current.LevelUpRewards.MaxBet,
                MaxMegaBonus = megaBonusSettings == null ? current.LevelUpRewards.MaxMegaBonus : megaBonusSettings.totalMaxMegaBonusValue,
                SpecialBonus = current.LevelUpRewards.SpecialBonus,
                TrsPoints = _trsService.Enabled ? current.LevelUpRewards.TrsPoints : 0
            };

            // The int the command passes to the callback is forwarded as the balance animation
            // duration, and the coins added are this level's reward coins.
            await _commandFactory.Get<ShowLevelUpPopupCommand>().Execute( this, levelUpPopupInfo, currentCoins => UpdateUserInfo( current.UserStatus, current.LevelUpRewards.Coins, currentCoins ) );

            // The finally block publishes the spin's level on LevelUp even if a later step throws
            // or the early return below is taken.
            try
            {
                await _commandFactory.Get<RegistrationReminderCommand>().Execute<AfterLevelUpRegistrationInfoWithDevicesPopup>( this, RegistrationReminderTriggers.AfterLevelUp, "after-level-up" );

                // Ends the chain if the controller was closed during the reminder.
                if ( !IsControllerAlive ) return;

                // Cleared only when the classic-room popup completes and sends the player there.
                var hasUnlockedGames = true;

                // Example: with AllGamesUnlockLevel 20 and 5 of 12 games unlocked, reaching level
                // 20 shows the classic-room popup; at level 20 with 12 of 12 unlocked, or at level
                // 21, it is skipped.
                if ( levelUpPopupInfo.Level == _gameSession.ClassicRoomSettings.AllGamesUnlockLevel && _gameSession.ClassicRoomSettings.UnlockedGames < _gameSession.ClassicRoomSettings.GamesAmount )
                {
                    // If the popup's asset package fails to load, both the analytics event and the
                    // popup are skipped.
                    var isPackageLoaded = await _commandFactory.Get<RequestPackageCommand>().For<ClassicRoomAllGamesUnlockedPopup>().Execute( StopToken, ViewContext );

                    if ( isPackageLoaded )
                    {
                        _renvatraAnalytics.LogEvent( () => new SlotoClassicRoomUnlockingMsgEvent() );

                        var result = await this.CreateAndShowPopup( _loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<ClassicRoomAllGamesUnlockedPopup>() );

                        if ( result.IsCompleted )
                        {
                            hasUnlockedGames = false;
                            DispatchBubblingEvent( GoToClasicRoomEvent.Default );
                        }
                    }
                }

                // Uses the session level, which UpdateUserInfo set from the spin's status if the
                // popup command invoked its callback.
                var games = _gameSession.Games.FindByUnlockLevel( _gameSession.UserInfo.level );

                if ( games.Length > 0 )
                {
                    _eventAggregator.NewGameUnlocked.OnNext( games.Select( g => g.GameId ).ToArray() );

                    // Subscribers still get the unlocked game ids above when this popup is
                    // suppressed.
                    if ( hasUnlockedGames )
                    {
                        await this.CreateAndAddController<MachineUnlockedPopupController, Unit>( _controllerContext, _loadingOverlayFactory, c =>
                        {
                            c.Games = games;
                        } );
                    }
                }
            }
            finally
            {
                _eventAggregator.LevelUp.OnNext( current.UserStatus.Level );
            }
        }

        /// <summary>
        /// Copies level and experience fields from the spin status into the session, then animates
        /// toward the session balance plus the reward coins; for example, a balance of 1000 and 500
        /// reward coins gives UpdateBalance(1500, duration).
        /// </summary>
        void UpdateUserInfo(UserStatus userStatus, double coins, int balanceAnimDuration)
        {
            _gameSession.UserInfo.level = userStatus.Level;
            _gameSession.UserInfo.balance = userStatus.Balance;
            _gameSession.UserInfo.experience = userStatus.Experience;
            _gameSession.UserInfo.next_level_experience = userStatus.NextLevelExperience;
            _gameSession.UserInfo.prev_level_experience = userStatus.PrevLevelExperience;
            _gameSession.Experience = userStatus.Experience;

            _balanceUpdater.UpdateBalance(_gameSession.Balance + coins, balanceAnimDuration);
        }
    }
}
