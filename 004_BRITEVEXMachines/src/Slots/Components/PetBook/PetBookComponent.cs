/*
 * Connects a slot machine to a separately running pet book module over the event bus and drives
 * the book button and the store tooltip on the machine scene. OnInitialize parses the stored
 * config, with per-game-type key overrides, publishes it as the module's init data and subscribes
 * to module, store and bottom-panel events. The init animation channel is held by a wait action
 * until the module reports that it is initialized. The button's state combines a counter of
 * bottom-panel locks with a forced flag that autospins and bonuses set and clear. The buy tooltip
 * appears either from a second-currency update or at start-up, once both a price answer and a show
 * request have arrived.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Contracts.Components;
using EventBus;
using EventBus.Extensions;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.StateMachines.Slot.Triggers;
using BRITEVEX.Contracts.Slots.Dto;
using Evtero.Actions.Interval;
using BRITEVEX.Games.API.Messages;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.PetBook.ModulesReferences;
using BRITEVEX.Machines.Slots.Components.PetBook.ModulesReferences.Dto;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Model;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Payments.API.Model;
using SM.MBus.Injection;
using BRITEVEX.SecondCurrency.API;
using BRITEVEX.Machines.Slots.Components.BonusGame.Contracts;
using EventBus.Serializable;
using EventBus.Request.Publish;
using SM.TextValueFormatter.Implementation.Container;
using Evtero.Ext;
using Evtero.Ext.Utils;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.AnimationPlayer.Contracts;

namespace BRITEVEX.Machines.Slots.Components.PetBook
{
    public class PetBookComponent : SlotComponentBase
    {
        /// <summary>
        /// Scene node ids searched for when an init transition fires.
        /// </summary>
        private const string PetBookButtonId = "open_book_btn";
        private const string PetCoinsTextId = "pet_coins_txt";

        private readonly IEventBusService _eventBusService;
        private readonly IChannelControllable _animationPlayer;
		private readonly IGamesRepository _gameRepository;
		private readonly ISecondCurrencyBalanceService _secondBalanceService;
	    private readonly IBonusGameStorage _bonusGameStorage;

		private ButtonNode _petBookButton;
	    private ControlNode _buyBundleTooltip;
	    private BitmapTextNode _petCoinsTxt;

        private PetBookInitDataDto _petBookInitDataDto;
        /// <summary>
        /// Raw config kept by InitData and parsed only in OnInitialize, so InitData must run first.
        /// </summary>
        private Dictionary<string, object> _config;

        private readonly IReelStateProvider _reelStateProvider;

        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();
        /// <summary>
        /// The same instance is queued in the init channel and gets Skip set by PetBookInitialized,
        /// which ties the init animation to the module's ready event.
        /// </summary>
        private readonly WaitAction _waitModuleInitialize = new WaitAction();

        private readonly MachinesEventAggregator _machinesEventAggregator;

        /// <summary>
        /// Set when free spins begin and not cleared anywhere in this class, so the start-up
        /// tooltip path stays blocked from then on.
        /// </summary>
        private bool _freeSpinStarted;
        /// <summary>
        /// True when the session starts into free spins; consumed once when the end-of-free-spins
        /// state is left.
        /// </summary>
        private bool _shouldRestoreBonusAfterEndFs;
        /// <summary>
        /// Lets show, close and hide post a state event only when the tooltip actually changes.
        /// </summary>
        private bool _tooltipVisible;
        private readonly RangeFormatContainer _rangeFormatContainer;

	    /// <summary>
	    /// This flag and the next must both be set before the start-up tooltip shows; they may
	    /// arrive in either order.
	    /// </summary>
	    private bool _isTooltipPrizeAveliableOnStart;
	    private bool _isNeedShowTooltipOnStart;
	    private AvailablePriceDto _availablePriceDtoOnStart;
	    /// <summary>
	    /// Number of outstanding bottom-panel disables; the button is re-enabled only when it
	    /// returns to zero.
	    /// </summary>
	    private int _disableBottomPanelCounter;
	    /// <summary>
	    /// While true, EnableButton does nothing; only the forced-enable path clears it.
	    /// </summary>
	    private bool _forcedDisable;

	    public PetBookComponent(
		    IEventBusService eventBusService,
			AnimationPlayerComponent animationPlayerComponent, 
            IGamesProvider gameProvider,
			ISecondCurrencyBalanceService secondBalanceService,
            MachinesEventAggregator machinesEventAggregator,
            IReelStateProvider reelStateProvider,
	        IBonusGameStorage bonusGameStorage)
        {
            _eventBusService = eventBusService;
            _animationPlayer = animationPlayerComponent.AnimationPlayer;
			_gameRepository = gameProvider.GamesRepository;
			_secondBalanceService = secondBalanceService;

            _machinesEventAggregator = machinesEventAggregator;
            _reelStateProvider = reelStateProvider;
			_rangeFormatContainer = new RangeFormatContainer(TextValueFormatter.RangeFormatterInfoPresets.SimpleRangeFormatContainer);

	        _bonusGameStorage = bonusGameStorage;
		}
        
        protected override void OnStart()
        {
            base.OnStart();

            // These handlers are removed in OnStop, separately from the bus subscriptions disposed
            // in OnDispose.
            _machinesEventAggregator.Spin.Subscribe(OnSpinButtonPressed);
			_machinesEventAggregator.DisableBottomPanel.Subscribe(BottomPanelDisabled);
			_machinesEventAggregator.EnableBottomPanel.Subscribe(BottomPanelEnabled);
            _reelStateProvider.StopIdle += DisableButton;
			_reelStateProvider.StartAutospins += ForcedDisableInfoButton;
	        _reelStateProvider.StopAutospins += ForcedEnableInfoButton;
        }

        protected override void OnStop()
        {
            base.OnStop();

            _machinesEventAggregator.Spin.Unsubscribe(OnSpinButtonPressed);
			_machinesEventAggregator.DisableBottomPanel.Unsubscribe(BottomPanelDisabled);
			_machinesEventAggregator.EnableBottomPanel.Unsubscribe(BottomPanelEnabled);
            _reelStateProvider.StopIdle -= DisableButton;
			_reelStateProvider.StartAutospins -= ForcedDisableInfoButton;
			_reelStateProvider.StopAutospins -= ForcedEnableInfoButton;
        }

        private void OnSpinButtonPressed()
        {
            CloseTooltip();
        }

	    /// <summary>
	    /// The feature name is ignored; manager locks share the same counter as the
	    /// DisableBottomPanel event.
	    /// </summary>
	    private void BottomPanelLockByManager(string featureName)
	    {
		    BottomPanelDisabled();
	    }

	    private void BottomPanelUnLockByManager(string featureName)
	    {
		    BottomPanelEnabled();
	    }

        /// <summary>
        /// The button is disabled only on the first lock. Two disables make the counter 2; one
        /// enable leaves 1 and the button stays disabled; the second enable reaches 0 and calls
        /// EnableButton.
        /// </summary>
        private void BottomPanelDisabled()
        {
            if (_disableBottomPanelCounter == 0)
            {
                DisableButton();
            }
            ++_disableBottomPanelCounter;
        }

        private void BottomPanelEnabled()
        {
            --_disableBottomPanelCounter;
            // An unmatched enable is clamped to zero, so it still calls EnableButton rather than
            // driving the counter negative.
            if (_disableBottomPanelCounter < 0)
            {
                _disableBottomPanelCounter = 0;
            }
            if (_disableBottomPanelCounter == 0)
            {
                EnableButton();
            }
        }

	    /// <summary>
	    /// The flag has to be cleared first because EnableButton refuses while it is set; this
	    /// enables the button even when the bottom-panel counter is above zero.
	    /// </summary>
	    private void ForcedEnableInfoButton()
	    {
		    _forcedDisable = false;
		    EnableButton();
	    }

	    /// <summary>
	    /// Setting the flag before disabling makes later counter-driven enables do nothing until
	    /// the forced enable runs.
	    /// </summary>
	    private void ForcedDisableInfoButton()
	    {
		    _forcedDisable = true;
		    DisableButton();
	    }

        private async void OnBonusGameUpdatedSecondCurrency(object args)
        {
            // Returns without requesting anything unless the component is started and alive.
            if (State != Core.Controllers.Infra.ControllerState.Started || !IsControllerAlive)
            {
                return;
            }

            var requestResult = _eventBusService.PublishRequest<AvailablePriceDto>(ReferencesEventBusTopics.InGameStoreTopic, ReferencesEventBusEvents.CheckAvailablePrice);
            // Storing the pending request with the subscriptions lets OnDispose dispose it as
            // well.
            _subscriptions.Add(requestResult);
            var availablePriceDto = await requestResult.Task;
            // All state is checked again after the await, because the component may have been
            // disposed, or autospins or bonus games may have begun, while the request was pending.
            if (IsControllerAlive && !requestResult.IsCanceled && availablePriceDto != null && !_forcedDisable && !_bonusGameStorage.HasBonusGames)
            {
                TryShowAvailablePriceToolTip(availablePriceDto);
            }
        }

        /// <summary>
        /// Handles the unsolicited price answer; it only records the answer, and showing waits for
        /// the second signal.
        /// </summary>
        private void PreparePriceToolTipOnStart(AvailablePriceDto availablePriceDto)
        {
            _isTooltipPrizeAveliableOnStart = true;
            _availablePriceDtoOnStart = availablePriceDto;
            TryShowTooltipOnStart();
        }

		private void OnShowSecondCurrencyTooltip()
		{
            _isNeedShowTooltipOnStart = true;
            TryShowTooltipOnStart();
        }

	    /// <summary>
	    /// If a price answer arrives first and the show request comes later, the second call finds
	    /// both flags set, resets them and shows the tooltip. Once free spins have started, both
	    /// flags stay set and nothing is shown.
	    /// </summary>
	    private void TryShowTooltipOnStart()
	    {
            if (_isTooltipPrizeAveliableOnStart && _isNeedShowTooltipOnStart && !_freeSpinStarted)
		    {
                _isTooltipPrizeAveliableOnStart = false;
                _isNeedShowTooltipOnStart = false;
                TryShowAvailablePriceToolTip(_availablePriceDtoOnStart);
            }
        }

        /// <summary>
        /// An answer without an available price changes nothing, and a tooltip that is already
        /// visible is not shown again.
        /// </summary>
        private void TryShowAvailablePriceToolTip(AvailablePriceDto availablePriceDto)
	    {
		    if (availablePriceDto.ContainsAvailablePrice)
		    {
		        if (_tooltipVisible)
		        {
		            return;
		        }
		        _buyBundleTooltip.PostStateMachineEvent("show");
		        _tooltipVisible = true;
		    }
	    }

	    public override void InitData(Dictionary<string, object> data)
        {
            _config = data;
        }

		/// <summary>
		/// Every value is looked up through GetData with the game-type prefix. A missing key throws
		/// KeyNotFoundException, and a value that cannot be converted throws during the Convert
		/// call.
		/// </summary>
		private PetBookInitDataDto ParseConfig(Dictionary<string, object> data)
		{
			var gameType = GetGameTypePrefix(_gameRepository.GetById(GameId));

			var petBookHttpBaseUrl = Convert.ToString(GetData(data, "petBookResourceTag", gameType));
			var petBookResourcePath = Convert.ToString(GetData(data, "petBookResourcePath", gameType));
			var petBookInfoResourcePath = Convert.ToString(GetData(data, "petBookInfoResourcePath", gameType));

			var averageBetKey = Convert.ToString(GetData(data, "averageBetKey", gameType));
			var averageBetMachineId = Convert.ToInt32(GetData(data, "averageBetMachineId", gameType));

			var minPageCount = Convert.ToInt32(GetData(data, "minPageCount", gameType));
			var maxPageCount = Convert.ToInt32(GetData(data, "maxPageCount", gameType));

			var freeSpinCountKeyFormat = Convert.ToString(GetData(data, "freeSpinCountKeyFormat", gameType));
			var duplicateCountKeyFormat = Convert.ToString(GetData(data, "duplicateCountKeyFormat", gameType));

			var secondCurrencyKey = Convert.ToInt32(GetData(data, "secondCurrencyKey", gameType));

			var itemPerPageCountKeyFormat = Convert.ToString(GetData(data, "pageItemsKeyFormat", gameType));
			var itemsPerPageCount = Convert.ToInt32(GetData(data, "itemsPerPageCount", gameType));
			
			var linesCount = Convert.ToInt32(GetData(data, "linesCount", gameType));

			return new PetBookInitDataDto
			{
				PetBookResourceTag = petBookHttpBaseUrl,
				PetBookResourcePath = petBookResourcePath,
				PetBookInfoResourcePath = petBookInfoResourcePath,
				AverageBetKey = averageBetKey,
				AverageBetMachineId = averageBetMachineId,
				MinPageCount = minPageCount,
				MaxPageCount = maxPageCount,
				FreeSpinCountKeyFormat = freeSpinCountKeyFormat,
				DuplicateCountKeyFormat = duplicateCountKeyFormat,
				SecondCurrencyKey = secondCurrencyKey,
				PageItemsKeyFormat = itemPerPageCountKeyFormat,
				ItemsPerPageCount = itemsPerPageCount,
				LinesCount = linesCount
			};
		}

	    /// <summary>
	    /// Prefers the prefixed key and falls back to the plain key. With prefix "p_" and key
	    /// "linesCount", "p_linesCount" is used when present; otherwise "linesCount" is used; if
	    /// neither exists, the indexer throws. An empty prefix makes both keys identical.
	    /// </summary>
	    private object GetData(Dictionary<string, object> data, string key, string prefix)
	    {
			var fullKey = prefix + key;
		    var configKey = data.ContainsKey(fullKey) ? fullKey : key;
		    return data[configKey];
	    }

	    protected override void OnInitialize()
        {
            base.OnInitialize();
			// A second-currency change reported by a bonus game starts a fresh available-price
			// request.
			_subscriptions.Add(_eventBusService.Subscribe<object>("SM.BonusGame", "SecondCurrencyUpdated", OnBonusGameUpdatedSecondCurrency));
            _subscriptions.Add(_eventBusService.SubscribeSimple(ReferencesEventBusTopics.PetBookTopic, ReferencesEventBusEvents.PetBookInitialized, PetBookInitialized));
            _subscriptions.Add(_eventBusService.SubscribeSimple(ReferencesEventBusTopics.PetBookTopic, ReferencesEventBusEvents.PetBookClosed, PetBookClosed));
            _subscriptions.Add(_eventBusService.SubscribeSimple(ReferencesEventBusTopics.PetBookTopic, ReferencesEventBusEvents.PetBookErrorOccured, ReturnToLobby));
            _subscriptions.Add(_eventBusService.SubscribeSimple(ReferencesEventBusTopics.PetBookTopic, ReferencesEventBusEvents.PetBookRestorePageCompleteBonusFinished, BonusRestoringFinished));
            _subscriptions.Add(_eventBusService.SubscribeSimple(ReferencesEventBusTopics.PetBookTopic, ReferencesEventBusEvents.PetBookRestorePageCompleteBonusStarted, BonusRestoringStarted));
            _subscriptions.Add(_eventBusService.SubscribeSimple(ReferencesEventBusTopics.PetBookTopic, ReferencesEventBusEvents.PetBookBonusesFinished, BonusesFinished));
            _subscriptions.Add(_eventBusService.SubscribeSimple(ReferencesEventBusTopics.PetBookTopic, ReferencesEventBusEvents.PetBookBonusesStarted, BonusesStarted));
	        _subscriptions.Add(_eventBusService.SubscribeDeserializableData<AvailablePriceDto>(ReferencesEventBusTopics.InGameStoreTopic, ReferencesEventBusEvents.CalculatedAvailablePrice, PreparePriceToolTipOnStart));
	        _subscriptions.Add(_eventBusService.Subscribe<bool>(ReferencesEventBusTopics.InGameStoreTopic, "SM.InGameStoreClosed", OnInGameStoreClosed));
			_subscriptions.Add(_eventBusService.SubscribeSimple("SM.Machines:SlotActivities", "MachinesEventBusConstants.ShowSecondCurrencyTooltip", OnShowSecondCurrencyTooltip));

			_subscriptions.Add(_eventBusService.Subscribe<string>("SM.Machines:BottomPanel", "BottomPanelLockByManager", BottomPanelLockByManager));
			_subscriptions.Add(_eventBusService.Subscribe<string>("SM.Machines:BottomPanel", "BottomPanelUnlockByManager", BottomPanelUnLockByManager));

		    // Subscriptions are made before the init data goes out, so an immediate
		    // PetBookInitialized or error reply is not missed.
		    _petBookInitDataDto = ParseConfig(_config);
            _eventBusService.SerializeAndPublish(ReferencesEventBusTopics.PetBookTopic, ReferencesEventBusEvents.InitializePetBook, _petBookInitDataDto);
            // Captured once here from the response that was current at initialization.
            _shouldRestoreBonusAfterEndFs = CurrentResponse.Spin.NextSpinWillBeFreeSpin;

		    // Both init transitions locate the scene nodes, whether the game starts idle or
		    // recovers into free spins.
		    StateMachine.InitToIdle.Triggered += OnInitTriggered;
            StateMachine.InitToFreeSpinRecovery.Triggered += OnInitTriggered;
            StateMachine.BeginFreeSpins.Entered += FreeSpinsStarted;
            StateMachine.FreeSpinRecovery.Entered += FreeSpinsStarted;
            // Attached to the exit of the end-of-free-spins state on the game state machine, not
            // the slot StateMachine used above.
            GameEnvironment.GameStateMachine.EndOfFreeSpins.Exited += OnEndOfFreeSpinsEntered;
	    }

	    protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            // Queues the wait action into the init channel; the event is always passed on to the
            // base handler.
            if (SlotEventDispatcher.SimpleEventWithId.IsSimpleEvent(e, "AddInitAnimationsEvent"))
            {
                _animationPlayer.AddInChannel("InitChannel", CreateInitAnimation());
            }
            return base.HandleEvent(e);
        }

        /// <summary>
        /// Removes the state machine handlers hooked in OnInitialize; the OnStart handlers are
        /// removed in OnStop instead.
        /// </summary>
        protected override void OnDispose()
        {
            _subscriptions.DisposeAll();
            _subscriptions.Clear();

			StateMachine.InitToIdle.Triggered -= OnInitTriggered;
			StateMachine.InitToFreeSpinRecovery.Triggered -= OnInitTriggered;
			StateMachine.BeginFreeSpins.Entered -= FreeSpinsStarted;
			StateMachine.FreeSpinRecovery.Entered -= FreeSpinsStarted;
			GameEnvironment.GameStateMachine.EndOfFreeSpins.Exited -= OnEndOfFreeSpinsEntered;

			base.OnDispose();
        }

        private void OnEndOfFreeSpinsEntered()
        {
            // Runs at most once per initialization and sends an empty string payload.
            if (_shouldRestoreBonusAfterEndFs)
            {
                _shouldRestoreBonusAfterEndFs = false;
                _eventBusService.Publish(ReferencesEventBusTopics.PetBookTopic, ReferencesEventBusEvents.PetBookRestorePageCompleteBonus, string.Empty);
            }
        }

        private void FreeSpinsStarted()
        {
            // Hides with the "default" state rather than "hide", as the book and store openers do.
            HideTooltip();
            _freeSpinStarted = true;
        }

        /// <summary>
        /// Adventure room is checked first, so a game with both flags gets that prefix; neither
        /// flag gives an empty prefix, which makes GetData use plain keys.
        /// </summary>
        private string GetGameTypePrefix(GameModel gameModel)
        {
            var prefix = string.Empty;
            if (gameModel.IsAdventureRoom)
            {
                prefix = "slotoQuest_";
            }
            else if (gameModel.IsSlotoClub)
            {
                prefix = "slotoClub_";
            }
            return prefix;
        }

        private void PetBookInitialized()
        {
            // Releases the init animation wait and enables the button, which the forced flag can
            // still block.
            _waitModuleInitialize.Skip = true;
            EnableButton();
        }

        private void PetBookClosed()
        {
            EnableButton();
        }

        private AbstractIntervalAction CreateInitAnimation()
        {
            return _waitModuleInitialize;
        }

        private void OnInitTriggered(Evtero.Events.Event e)
        {
            // Both lookups may return null; every later use of the button is null-guarded, and the
            // coins text is used only after a successful purchase.
            _petBookButton = GameEnvironment.RootScene.BfSearch<ButtonNode>(PetBookButtonId);
            _petCoinsTxt = GameEnvironment.RootScene.BfSearch<BitmapTextNode>(PetCoinsTextId);

            if (_petBookButton != null)
            {
                _petBookButton.Clicked += OnShowButtonClick;
				// The button starts force-disabled, so the EnableButton in PetBookInitialized has
				// no effect until an autospin stop, bonus-restore finish or bonuses-finished event
				// clears the flag.
				ForcedDisableInfoButton();
            }

	        _buyBundleTooltip = GameEnvironment.RootScene.BfSearch<ControlNode>("tooltip");
		    // The tooltip node is used without a null check, while its two buttons are wired only
		    // if found.
		    var btnLater = _buyBundleTooltip.BfSearch<ButtonNode>("btn_later");
		    if (btnLater != null)
		    {
				btnLater.Clicked += CloseTooltip;
			}
			var btnSure = _buyBundleTooltip.BfSearch<ButtonNode>("btn_sure");
		    if (btnSure != null)
		    {
                btnSure.Clicked += OpenPetStore;
			}
        }

        private void OpenPetStore()
        {
            // The button stays disabled while the book and store are open; PetBookClosed
            // re-enables it.
            DisableButton();
            _eventBusService.PublishSimple(ReferencesEventBusTopics.PetBookTopic, ReferencesEventBusEvents.OpenPetBookAndPetStore);
            HideTooltip();
        }

	    private void OnInGameStoreClosed(bool wasSuccessfulPurchase)
	    {
		    // The coin text is refreshed only after a successful purchase, using the pet currency
		    // balance formatted by the range formatter.
		    if (wasSuccessfulPurchase)
		    {
				var coinsCount = _secondBalanceService.GetCurrencyBalance(CurrencyId.Pet);
				_petCoinsTxt.ChangeText(_rangeFormatContainer.Format(coinsCount));
			}
	    }

        /// <summary>
        /// Used for the spin button and the tooltip's later button; posts "hide", while HideTooltip
        /// posts "default".
        /// </summary>
        private void CloseTooltip()
        {
            if (!_tooltipVisible)
            {
                return;
            }
            _buyBundleTooltip.PostStateMachineEvent("hide");
            _tooltipVisible = false;
        }

        private void HideTooltip()
        {
            if (!_tooltipVisible)
            {
                return;
            }
            _buyBundleTooltip.PostStateMachineEvent("default");
            _tooltipVisible = false;
        }

        private void OnShowButtonClick()
        {
            // Disables the button before asking the module to open, so repeated clicks cannot send
            // the request twice.
            DisableButton();
            HideTooltip();
            _eventBusService.PublishSimple(ReferencesEventBusTopics.PetBookTopic, ReferencesEventBusEvents.OpenPetBook);
        }

        /// <summary>
        /// Disables regardless of the counter or forced flag; callers handle those.
        /// </summary>
        private void DisableButton()
        {
			if (_petBookButton != null)
			{
				_petBookButton.PostStateMachineEvent("dis");
				_petBookButton.Disabled = true;
			}
		}

        /// <summary>
        /// Checks only the forced flag, not the bottom-panel counter.
        /// </summary>
        private void EnableButton()
        {
			if (_petBookButton != null && !_forcedDisable)
			{
				_petBookButton.PostStateMachineEvent("up");
				_petBookButton.Disabled = false;
			}
		}

		private void ReturnToLobby()
		{
			// A pet book error sends the player back to the lobby.
			new BackToLobbyCommand(GameEnvironment.SlotEventDispatcher, ArenaDestination.ArenaLobby).Execute();
		}

	    /// <summary>
	    /// The restore and bonus start and finish handlers share one flag with autospins, so any
	    /// finish event clears it even while another of these is still running.
	    /// </summary>
	    private void BonusRestoringStarted()
	    {
		    ForcedDisableInfoButton();
	    }

	    private void BonusRestoringFinished()
	    {
		    ForcedEnableInfoButton();
	    }

	    private void BonusesStarted()
	    {
		    ForcedDisableInfoButton();
	    }

	    private void BonusesFinished()
	    {
		    ForcedEnableInfoButton();
	    }
    }
}
