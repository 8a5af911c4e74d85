/*
 * Drives the calendar button and turns a calendar free-spin reward into a free-spin start, using
 * slot state machine hooks and event bus messages. When the state machine leaves init,
 * OnInitTriggered finds the scene nodes, disables the button and publishes init data for the
 * calendar and the in-game store. The button becomes usable once calendar assets load outside free
 * spins, and a press publishes SM.CalendarButtonPressed through the animation player. When the
 * calendar closes with a GOODS reward whose skuId is FreeSpins, the current response is rewritten
 * into a free-spin start and _responseIsModifying is set. OnBeginFreeSpins then plays the initial
 * win and credits the balance once. The game mania frame and logo follow feature states and bus
 * events.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using EventBus;
using EventBus.Extensions;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Events;
using Evtero.Fsm;
using Evtero.Json;
using ReelsEngine.BaseGame.StateMachine.States;
using JsonParser.Implementation;
using Evtero.Ext;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Newtonsoft.Json.Linq;
using SYDENOR.Common.Model;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationActions.StateMachine;
using BRITEVEX.AnimationPlayer.Contracts;
using SM.Calendar.API.Dto;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.EventBusExtensions.Events.Minigame;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.Calendar.ModulesReferences;
using BRITEVEX.Machines.Slots.Components.Calendar.ModulesReferences.Dto;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.SlotEngine.Builders;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.UI.Panels;
using XLog;

#endregion

namespace BRITEVEX.Machines.Slots.Components.Calendar
{
    public class CalendarComponent : SlotComponentBase
    {
        private const string CalendarButtonId = "calendar_button";
        private const string CalendarButtonSoundId = "sound_calendar_button";
        private const string GameManiaFrameId = "frame_GM";
        private const string GameManiaLogoId = "gameMania_logo";
        /// <summary>
        /// AssetsTag and StoreId fill the InGameStoreInitDto; MiniGameId and MiniGameSkinId go into
        /// CalendarInitDataDto; all are sent from OnInitTriggered.
        /// </summary>
        private const string AssetsTag = "the69FunStore";
        private const string StoreId = "The69FunStore";
        private const string MiniGameId = "69_Fun";
        private const int MiniGameSkinId = 453;

        private readonly IEventBusService _eventBusService;
        private readonly DataBuilder _mainBuilder;
        private readonly IBalanceProvider _balanceProvider;
        private readonly BetManager _betManager;
        private readonly IChannelControllable _animationPlayer;
        private ButtonNode _calendarButton;
        private ControlNode _calendarButtonSound;

        /// <summary>
        /// These three are read only when OnInitTriggered publishes CalendarInitDataDto, so values
        /// set after the init transition are not sent.
        /// </summary>
        public string CalendarId;
        public string CalendarResourceTag;
        public string MonthResourceTag;
        /// <summary>
        /// Win amount taken from the reward's historyInfo. It seeds the rewritten free-spin data
        /// and is credited to the balance in OnBeginFreeSpins.
        /// </summary>
        private double _initialFsWinAmount;
        /// <summary>
        /// Set by ParseFreeSpinsData and cleared by OnBeginFreeSpins. While it is true, closing the
        /// calendar leaves the button disabled.
        /// </summary>
        private bool _responseIsModifying;

        private static readonly Logger Log = LogManager.Default.GetLogger("CalendarComponent");
        private AbstractNode _gameManiaFrame;
        private AbstractNode _gameManiaLogo;
        /// <summary>
        /// Either game mania flag switches the frame to "show"; _isGameManiaActive then chooses
        /// "show" or "dis" for the logo.
        /// </summary>
        private bool _isGameMania;
        private bool _isGameManiaDemo;
        private bool _isGameManiaActive;
        private readonly MachinesEventAggregator _machinesEventAggregator;

        /// <summary>
        /// Holds every event bus subscription so OnDispose can dispose them together.
        /// </summary>
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        public CalendarComponent(IEventBusService eventBusService, AnimationPlayerComponent animationPlayerComponent, DataBuilder mainBuilder, IBalanceProvider balanceProvider, BetManager betManager,
            MachinesEventAggregator machinesEventAggregator)
        {
            _eventBusService = eventBusService;
            _mainBuilder = mainBuilder;
            _balanceProvider = balanceProvider;
            _betManager = betManager;
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Disables the bottom panel and cheat area as soon as the component starts; within
            // this class, only OnRestoredMiniGameUnavailable turns them back on.
            BottomPanelUtils.DisableBottomPanel(_machinesEventAggregator);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // All three init transitions share one handler, so scene lookup and init publishing
            // happen on the idle, free-spin recovery and gift-spin recovery paths alike.
            StateMachine.InitToIdle.Triggered += OnInitTriggered;
            StateMachine.InitToFreeSpinRecovery.Triggered += OnInitTriggered;
            StateMachine.InitToGiftSpinRecovery.Triggered += OnInitTriggered;

            // Leaving either a normal free-spin start or a free-spin recovery runs
            // OnBeginFreeSpins, so a pending calendar reward is credited on either path.
            StateMachine.FreeSpinRecovery.Exited += OnBeginFreeSpins;
            StateMachine.BeginFreeSpins.Exited += OnBeginFreeSpins;
            StateMachine.EndOfFreeSpins.ParamedExited += OnEndOfFreeSpins;

            // Runs at every spin stop to re-read game mania state from the current response.
            StateMachine.Stop.Entered += OnStopSpin;
            StateMachine.MakeRequestToStopBeginFreeSpin.Triggered += MakeRequestToStopBeginFreeSpin;

            _subscriptions.Add(_eventBusService.Subscribe<bool>("SM.Calendar", "SM.CalendarAssetsAreLoaded", OnCalendarAssetsLoaded));
            _subscriptions.Add(_eventBusService.Subscribe<MiniGameEventData>("SM.Collections", "SM.CollectionsMiniGameRewardAvailable", OnMiniGameRewardAvailable));
            _subscriptions.Add(_eventBusService.SubscribeSimple("SM.Calendar", "SM.CalendarErrorOccured", ReturnToLobby));
            _subscriptions.Add(_eventBusService.Subscribe<CalendarRewardDto[]>("SM.Calendar", "SM.CalendarClosed", OnCalendarClosed));
            _subscriptions.Add(_eventBusService.Subscribe<MiniGameEventData>("SM.MiniGameService", "OneClickMiniGameResourcesUnavailable", OnMiniGameResourcesUnavailable));
            // The unlock flag does not change the frame; it only decides whether a shown logo is
            // "show" or "dis".
            _subscriptions.Add(_eventBusService.Subscribe<bool>("SM.Collections", "SM.UnlockCollections", param =>
            {
                _isGameManiaActive = param;
                SetGameManiaState();
            }));
            _subscriptions.Add(_eventBusService.Subscribe<bool>("SM.InGameStoreTopic", "SM.GameManiaBought", OnGameManiaBought));
            _subscriptions.Add(_eventBusService.Subscribe<bool>("SM.Calendar", "SM.UpdateGameManiaStateForCurrentDay", OnUpdateGameManiaStateForCurrentDay));
            _subscriptions.Add(_eventBusService.SubscribeSimple("SM.Calendar", "SM.RestoredMiniGameUnavailable", OnRestoredMiniGameUnavailable));
        }

        protected override void OnDispose()
        {
            // Disposes bus subscriptions first, then removes the same state machine handlers that
            // OnInitialize added.
            _subscriptions.DisposeAll();
            _subscriptions.Clear();

            StateMachine.InitToIdle.Triggered -= OnInitTriggered;
            StateMachine.InitToFreeSpinRecovery.Triggered -= OnInitTriggered;
            StateMachine.InitToGiftSpinRecovery.Triggered -= OnInitTriggered;

            StateMachine.FreeSpinRecovery.Exited -= OnBeginFreeSpins;
            StateMachine.BeginFreeSpins.Exited -= OnBeginFreeSpins;
            StateMachine.EndOfFreeSpins.ParamedExited -= OnEndOfFreeSpins;

            StateMachine.Stop.Entered -= OnStopSpin;
            StateMachine.MakeRequestToStopBeginFreeSpin.Triggered -= MakeRequestToStopBeginFreeSpin;

            base.OnDispose();
        }

        private void OnEndOfFreeSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            EnableButton();
            // Re-enables the calendar button, which stayed disabled through free spins, and tells
            // the calendar to start its mini-game animation.
            _eventBusService.Publish("SM.Calendar", "SM.StartMiniGameAnim", true);
        }

        private void OnBeginFreeSpins()
        {
            DisableButton();
            // True only after a calendar reward rewrote the response. The flag is cleared before
            // crediting so a later free-spin start does not credit the amount again.
            if (_responseIsModifying)
            {
                _responseIsModifying = false;

                _animationPlayer.PlayInTemporaryChannel(new DispatchEventAction(
                    GameEnvironment.SlotEventDispatcher,
                    new WinAmountEvent(_initialFsWinAmount, false), true));

                // Adds the initial win to the real balance, for example 1000 + 250 = 1250, and
                // passes 250 as the second argument.
                _balanceProvider.Balance.SetRealBalanceSilent(_balanceProvider.Balance.RealBalance + _initialFsWinAmount, _initialFsWinAmount);
            }
        }

        private void OnInitTriggered(Event e)
        {
            // Any of these nodes may be missing from the scene. The button is null-checked here,
            // and the frame and logo are used with null-conditional calls.
            _calendarButton = GameEnvironment.RootScene.BfSearch<ButtonNode>(CalendarButtonId);
            _calendarButtonSound = GameEnvironment.RootScene.BfSearch<ControlNode>(CalendarButtonSoundId);
            _gameManiaFrame = GameEnvironment.RootScene.BfSearch<AbstractNode>(GameManiaFrameId);
            _gameManiaLogo = GameEnvironment.RootScene.BfSearch<AbstractNode>(GameManiaLogoId);

            if (_calendarButton != null)
            {
                // The button starts disabled and is enabled by OnCalendarAssetsLoaded once assets
                // are ready.
                DisableButton();
                _calendarButton.Clicked += OnShowButtonClick;
            }

            var gameId = GameId;
            // The config name is the prefix plus the game id, for example game 42 gives
            // "averageBet_42".
            var averageBetConfigName = string.Concat("averageBet_", GameId);
            var maxLines = _betManager.MaxLines;
            _eventBusService.Publish("SM.Calendar", "SM.CalendarComponentInitialized", new CalendarInitDataDto(CalendarId, CalendarResourceTag, MonthResourceTag, gameId, averageBetConfigName,
                maxLines, MiniGameId, MiniGameSkinId));
            var inGameStoreInitDto = new InGameStoreInitDto
            {
                StoreId = StoreId,
                AssetsTag = AssetsTag
            };
            _eventBusService.SerializeAndPublish(ReferencesEventBusTopics.InGameStoreTopic, ReferencesEventBusEvents.InitInGameStore, inGameStoreInitDto);
            InitGameManiaLabel();
        }

        private void OnCalendarAssetsLoaded(bool obj)
        {
            // During free spins the button stays disabled; OnEndOfFreeSpins enables it afterwards.
            if (!GameEnvironment.SlotState.IsFreespins)
            {
                EnableButton();
            }
        }

        private void OnMiniGameRewardAvailable(MiniGameEventData obj)
        {
            DisableButton();
        }

        private void OnCalendarClosed(CalendarRewardDto[] rewards)
        {
            // An empty reward array skips parsing, but the state machine is still resumed.
            if (rewards.Any())
                CheckForReward(rewards);
            // Resumes the slot state machine on every calendar close, whether or not a reward was
            // received.
            StateMachine.Resume();
            // If a free-spin reward was just applied, the button stays disabled until free spins
            // end.
            if (!_responseIsModifying)
                EnableButton();
        }

        private void CheckForReward(CalendarRewardDto[] rewards)
        {
            foreach (var reward in rewards)
            {
                // Only GOODS rewards are inspected, and only the first one with the FreeSpins
                // skuId is applied.
                if (reward.rewardType != "GOODS")
                    continue;

                // The anonymous type gives defaults, so a reward with no skuId reads as -1 and
                // never matches FreeSpins.
                var parsedReward = JsonConvert.DeserializeAnonymousType(reward.info.ToString(),
                    new { skuId = -1, skuData = new object(), historyInfo = new object() });

                if (parsedReward.skuId == (int)SkuId.FreeSpins)
                {
                    ParseFreeSpinsData(parsedReward.skuData, parsedReward.historyInfo);
                    return;
                }
            }

            // Reached when no reward matched, including arrays with only non-GOODS rewards.
            Log.Info($"CalendarComponent. There is no reward with skuId = {SkuId.FreeSpins}");
        }

        private void ParseFreeSpinsData(Object skuDataObject, Object historyInfoObject)
        {
            Log.Info("CalendarComponent. Parse FreeSpins data is started");
            // Missing fields fall back to amount 0, betValue 0.0 and fsMode -1.
            var parsedSkuData = JsonConvert.DeserializeAnonymousType(skuDataObject.ToString(),
                new { amount = 0, betValue = 0.0, fsMode = -1 });
            var freeSpinsCount = parsedSkuData.amount;
            var freeSpinModeId = parsedSkuData.fsMode;
            var freeSpinsAmount = parsedSkuData.amount;
            var betValue = parsedSkuData.betValue;

            var parsedHistoryInfo = JsonConvert.DeserializeAnonymousType(historyInfoObject.ToString(),
                new { initWinAmount = 0.0 });
            // Defaults to 0.0 when historyInfo has no initWinAmount, so nothing extra is credited
            // later.
            _initialFsWinAmount = parsedHistoryInfo.initWinAmount;

            Log.Info(
                $"CalendarComponent. Parsed FreeSpins data: freeSpinsCount = {freeSpinsCount}, freeSpinModeId = {freeSpinModeId}, freeSpinsAmount = {freeSpinsAmount}, betValue = {betValue}");
            // Set before the response is rewritten so OnCalendarClosed, which runs next, keeps the
            // button disabled.
            _responseIsModifying = true;
            ModifyResponseForStartFreeSpins(freeSpinsCount, freeSpinModeId, freeSpinsAmount, betValue);
        }

        private void ModifyResponseForStartFreeSpins(int freeSpinsCount, int freeSpinModeId, int freeSpinsAmount, double betValue)
        {
            var modifyResponseDto = new ModifyResponseDto
            {
                ModifyFreeSpinData = new ReplaceFreeSpins(freeSpinsCount, freeSpinModeId, _initialFsWinAmount, freeSpinsAmount, 0)
            };

            // Rewrites CurrentResponse in place into a free-spin start. It is then rebuilt through
            // the main builder when one was injected, and its bet is updated afterwards.
            ResponseModifier.Modify(CurrentResponse, modifyResponseDto);

            _mainBuilder?.Build(CurrentResponse);

            SetBetValue(betValue);
        }

        private void SetBetValue(double betValue)
        {
            // Switches temporarily to BetsFeaturesMode.All so every bet can be matched, then
            // restores the previous mode before using the result.
            var prevBetFeatureMode = _betManager.BetsFeaturesMode;
            _betManager.SetBetsFeaturesMode(BetsFeaturesMode.All);
            // Matches within 0.01, so a betValue of 2.5 matches a bet of 2.499. When nothing
            // matches, the response bet is left unchanged.
            var bet = _betManager.BetsFeatures.FirstOrDefault(b => b.Value.IsEqual(betValue, 0.01));
            _betManager.SetBetsFeaturesMode(prevBetFeatureMode);
            if (bet != null)
            {
                CurrentResponse.Bet.BetValue = bet.Value;
                CurrentResponse.Bet.BetId = bet.Id;
            }
        }

        private void OnShowButtonClick()
        {
            // Disabled first so further taps do nothing while the press sequence plays.
            DisableButton();
            // The series first waits on the sound node's state machine for "play", then publishes
            // the press event. The lambda reads the sound node's state machine only when the
            // action runs.
            _animationPlayer.PlayInTemporaryChannel(
                new SeriesAction(
                    new WaitStateAction("play", new StateMachineSource(() => _calendarButtonSound.StateMachine)),
                    new FuncIntervalAction(
                        () => { _eventBusService.Publish("SM.Calendar", "SM.CalendarButtonPressed", true); }, true)
                ));
        }

        private void DisableButton()
        {
            if (_calendarButton != null)
            {
                // Posts "dis" to the button's state machine and blocks input. It does nothing if
                // the button was not found.
                _calendarButton.PostStateMachineEvent("dis");
                _calendarButton.Disabled = true;
            }
        }

        private void EnableButton()
        {
            if (_calendarButton != null)
            {
                _calendarButton.PostStateMachineEvent("up");
                _calendarButton.Disabled = false;
            }
        }

        private void ReturnToLobby()
        {
            // Used on calendar errors and when mini-game resources are unavailable; it leaves the
            // slot for the lobby with the Card destination.
            new BackToLobbyCommand(GameEnvironment.SlotEventDispatcher, ArenaDestination.Card).Execute();
        }

        private void OnMiniGameResourcesUnavailable(MiniGameEventData miniGameEventData)
        {
            ReturnToLobby();
        }

        private void InitGameManiaLabel()
        {
            // At init, the start-game feature states are read with isInit true, so PERSONAL_GM can
            // set _isGameMania.
            UpdateGameManiaState(StartGameResponse.FeatureStates);
        }

        private void OnStopSpin()
        {
            // At a spin stop, isInit is false, so only the demo flag is recomputed; _isGameMania
            // keeps its value unless no game mania feature is present.
            UpdateGameManiaState(CurrentResponse.FeatureStates, false);
        }

        private void MakeRequestToStopBeginFreeSpin(Event obj)
        {
            DisableButton();
        }

        private void UpdateGameManiaState(NreFeatureState[] featureStates, bool isInit = true)
        {
            // The demo flag is reset on every call, while _isGameMania is cleared only when no
            // PERSONAL_GAME_MANIA feature exists.
            _isGameManiaDemo = false;
            var gameManiaFeatures = featureStates.ByFeatureType("PERSONAL_GAME_MANIA").ToArray();
            if (gameManiaFeatures.Length != 0)
            {
                foreach (var feature in gameManiaFeatures)
                {
                    // The first value of each feature is parsed as a JSON array of strings.
                    var values = JsonDeserializer.Deserialize<JArray>(feature.Values.First().value).Select(x => x.Value<string>())
                        .ToArray();
                    if (values.Length != 0)
                    {
                        foreach (var value in values)
                        {
                            // With values ["PERSONAL_GM","PERSONAL_GM_DEMO"], init sets both
                            // flags, while a stop sets only the demo flag.
                            if (value == "PERSONAL_GM" & isInit)
                            {
                                _isGameMania = true;
                            }
                            else if (value == "PERSONAL_GM_DEMO")
                            {
                                _isGameManiaDemo = true;
                            }
                        }
                    }
                }
            }
            else
            {
                _isGameMania = false;
            }

            SetGameManiaState();
        }

        private void SetGameManiaState()
        {
            var hasGameMania = _isGameMania || _isGameManiaDemo;
            // The frame shows when either flag is set. The logo shows when a flag is set and
            // collections are unlocked, is "dis" when a flag is set but they are locked, and is
            // "default" otherwise.
            _gameManiaFrame?.PostStateMachineEventAsync(hasGameMania ? "show" : "default");
            _gameManiaLogo?.PostStateMachineEventAsync(hasGameMania
                ? _isGameManiaActive ? "show" : "dis"
                : "default");
        }

        private void OnGameManiaBought(bool isGameManiaDemo)
        {
            // A purchase only sets a flag and never clears one; the other flag keeps its value.
            if (isGameManiaDemo)
            {
                _isGameManiaDemo = true;
            }
            else
            {
                _isGameMania = true;
            }

            SetGameManiaState();
        }

        private void OnUpdateGameManiaStateForCurrentDay(bool isGameManiaOnCurrentDay)
        {
            // Unlike a purchase, this overwrites _isGameMania and can turn it off.
            _isGameMania = isGameManiaOnCurrentDay;
            SetGameManiaState();
        }

        private void OnRestoredMiniGameUnavailable()
        {
            // Reverses the DisableBottomPanel call made in OnStart.
            BottomPanelUtils.EnableBottomPanel(_machinesEventAggregator);
        }
    }
}
