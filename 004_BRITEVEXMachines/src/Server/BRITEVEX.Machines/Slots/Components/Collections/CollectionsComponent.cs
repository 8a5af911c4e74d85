/*
 * Connects the slot machine to an external collections feature over the event bus. Early
 * initialization sends CollectionsId to the collections side and awaits its ready reply.
 * OnInitialize places the collections panel in the scene and hooks bus, view-port and
 * state-machine events. On each spin, BeginMakeRequest publishes a skip notice and may push
 * watermark positions once. MakeRequest then reads the collection feature from the response,
 * attaches reel positions, publishes the update and, for a completed set, offers a mini-game
 * reward. The unlock flag changes on segmentation events and is sent with the panel's init
 * payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EventBus;
using EventBus.Extensions;
using Core.Controllers.Infra.Events;
using Core.Events;
using Evtero.Components;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Fsm;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.EventBusExtensions.Events.Minigame;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.EventBus;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.EarlyInitialization;
using BRITEVEX.Machines.Slots.Components.MultiEngine;
using BRITEVEX.Machines.Slots.Components.Segmentation;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.Machines.Slots.Info;
using BRITEVEX.SlotEventDispatcher;
using XLog;
using JsonParser.Implementation;
using Evtero;
using BRITEVEX.Collections.Api.Dto;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;

namespace BRITEVEX.Machines.Slots.Components.Collections
{
    public class CollectionsComponent : SlotComponentBase, IEarlyInitialization
    {
        /// <summary>
        /// Sent in the early initialization request and again inside the panel's init payload.
        /// </summary>
        public string CollectionsId;
        /// <summary>
        /// Used both to pick out segmentation events for this feature and to look up the segment
        /// whose total bet an unlock request raises the bet to.
        /// </summary>
        public string SegmentationFeatureId;
        /// <summary>
        /// When true, the panel starts hidden if the next spin is free, and is hidden on the
        /// welcome-popup free-spin event. Showing at the end of free spins does not check this
        /// flag.
        /// </summary>
        public bool HideDuringFreeSpins = true;
        /// <summary>
        /// When true, unlock requests that arrive while autospins run are ignored.
        /// </summary>
        public bool IsLockedDuringAutoSpins = true;
        /// <summary>
        /// Sent as the type of the offered reward mini-game; only ended mini-games of this same
        /// type re-enable the bottom panel and reset collections.
        /// </summary>
        public string MiniGameTypeReward = string.Empty;
        /// <summary>
        /// When false, UpdateWatermarkPositions publishes nothing, whatever triggers it.
        /// </summary>
        public bool CorrectWatermarksPositionAccordingIcons = true;

        private const string CollectionsHolderId = "colllections_panel_holder";
        private const string CollectionsPanelPath = "slot/Collections/scene.object";
        private static readonly XLog.Logger Log = LogManager.Default.GetLogger("CollectionsComponent");

        private readonly IEventBusService _eventBusService;
        private readonly List<IDisposable> _subscriptions;
        private readonly BetCalculator _betCalculator;
        private readonly ITotalBetSegmentation _totalBetSegmentation;
        private readonly ICompositeTotalBet _compositeTotalBet;
        /// <summary>
        /// Used to disable and re-enable the bottom panel around the reward mini-game.
        /// </summary>
        private readonly MachinesEventAggregator _machinesEventAggregator;
        protected readonly MultiEngineReelConfigComponent ConfigComponent;
        /// <summary>
        /// Source of view-port offset changes, which trigger a watermark recalculation.
        /// </summary>
        private readonly MachinesEventAggregator _eventAggregator;

        private AbstractNode _collectionsPanel;
        private ControlNode _holder;
        /// <summary>
        /// True only when both the holder and the panel were found and the panel was attached. It
        /// gates the init payload and the panel's destruction on dispose.
        /// </summary>
        private bool _isResourceAdded;
        /// <summary>
        /// Starts true, so an init payload sent before any segmentation event reports the
        /// collections as unlocked.
        /// </summary>
        private bool _isCollectionsUnlocked = true;
        /// <summary>
        /// One-shot flag: the first spin whose next spin is regular pushes watermark positions, and
        /// later spins skip that push.
        /// </summary>
        private bool _isInitWatermarkPositionsUpdated;

        /// <summary>
        /// Stays null until a SlotStateInitEvent arrives. Until then, watermark updates from any
        /// trigger do nothing.
        /// </summary>
        private PositionOnReelsEngineDto _positionOnReelsEngineDto;

        public CollectionsComponent(
            IEventBusService eventBusService,
            BetCalculator betCalculator,
            ITotalBetSegmentation totalBetSegmentation,
            ICompositeTotalBet compositeTotalBet,
            MachinesEventAggregator machinesEventAggregator,
            MultiEngineReelConfigComponent configComponent,
            MachinesEventAggregator eventAggregator)
        {
            _eventBusService = eventBusService;
            _betCalculator = betCalculator;
            _totalBetSegmentation = totalBetSegmentation;
            _compositeTotalBet = compositeTotalBet;
            _machinesEventAggregator = machinesEventAggregator;
            ConfigComponent = configComponent;
            _eventAggregator = eventAggregator;
            _subscriptions = new List<IDisposable>();
        }
        
        /// <summary>
        /// Sends CollectionsId with an empty payload on the init topic and waits for a reply on the
        /// ready topic. The token can cancel the wait. The string result is discarded, so only
        /// completion matters.
        /// </summary>
        async Task IEarlyInitialization.Initialize(int machineId, CancellationToken token)
        {
            await _eventBusService.RequestWithResult<string, string>("BRITEVEX.Collections", "BRITEVEX.InitCollections", "BRITEVEX.CollectionsReady",
                CollectionsId, string.Empty, token);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The panel is added before the subscriptions, so _isResourceAdded is already settled
            // when an init transition fires OnInitTriggered.
            AddCollectionsPanel();
            AddEventBusSubscriptions();
            AddSubscriptions();
        }

        protected override void OnDispose()
        {
            // Disposes the bus subscriptions and empties the list. The view-port subscription is
            // not in this list; it ends through DisposeToken instead.
            _subscriptions.DisposeAll();
            _subscriptions.Clear();

            RemoveSubscriptions();
            // The panel is destroyed only if it was actually attached, since _holder may be null
            // otherwise.
            if (_isResourceAdded)
            {
                _holder.RemoveChild(_collectionsPanel, ComponentRemoveMode.Destroy);
            }

            base.OnDispose();
        }

        /// <summary>
        /// Three independent checks, so one event can match more than one of them. The method
        /// returns false in every case.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            var slotStateInitEvent = e as SlotStateInitEvent;
            if (slotStateInitEvent != null)
            {
                // Caches the reel position data from the slot state and immediately republishes
                // watermark positions from it.
                _positionOnReelsEngineDto = slotStateInitEvent.PositionOnReelsDto.GetPositionOnReelsEngineDto();
                UpdateWatermarkPositions();
            }

            if (SegmentationTotalBetChangedEvent.TryGetSegmentState(e, SegmentationFeatureId, out var segmentState))
            {
                // Only AboveSegment and EqualSegment unlock the collections; every other segment
                // state locks them. The new value is published on each matching event, even when
                // it has not changed.
                _isCollectionsUnlocked =
                    segmentState == SegmentationTotalBetChangedState.AboveSegment ||
                    segmentState == SegmentationTotalBetChangedState.EqualSegment;
                _eventBusService.Publish("BRITEVEX.Collections", "BRITEVEX.UnlockCollections", _isCollectionsUnlocked);
            }

            if (SimpleEventWithId.IsSimpleEvent(e, "StartFreeSpinAfterClosedWelcomePopup") && HideDuringFreeSpins)
            {
                _eventBusService.PublishSimple("BRITEVEX.Collections", "BRITEVEX.HideCollectionsPanel");
            }

            return false;
        }

        /// <summary>
        /// Builds one entry per reel cell, row by row and column by column within each row. Each
        /// entry pairs the index that LinearMatrixUtils derives from column, row and column count
        /// with that cell's world position. A grid of 5 columns by 3 rows yields 15 entries.
        /// </summary>
        private void UpdateWatermarkPositions()
        {
            if (_positionOnReelsEngineDto != null && CorrectWatermarksPositionAccordingIcons)
            {
                var slotParams = ConfigComponent.GetSlotParams();
                var watermarkPositionInfoDtos = new List<WatermarkPositionInfoDto>();
                for (var j = 0; j < slotParams.SlotRows; j++)
                {
                    for (var i = 0; i < slotParams.SlotColumns; i++)
                    {
                        var linearIndex = LinearMatrixUtils.GetLinearIndex(i, j, slotParams.SlotColumns);
                        watermarkPositionInfoDtos.Add(new WatermarkPositionInfoDto(linearIndex,
                            _positionOnReelsEngineDto.GetWorldPositionOnReels(i, j)));
                    }
                }

                _eventBusService.Publish("BRITEVEX.Collections",
                    "BRITEVEX.CollectionsUpdateWatermarkPositionsInfo", watermarkPositionInfoDtos);
            }
        }

        /// <summary>
        /// Attached to the three transitions out of Init. The payload carries the panel node id,
        /// CollectionsId, the current unlock flag and whether the panel starts hidden. Nothing is
        /// sent when the panel was not attached.
        /// </summary>
        private void OnInitTriggered(Event e)
        {
            if (_isResourceAdded)
            {
                var isPanelHidden = IsPanelHiddenOnInit();
                _eventBusService.Publish("BRITEVEX.Collections", "BRITEVEX.InitCollectionsResource",
                    new CollectionsInitDataDto(_collectionsPanel.Id, CollectionsId, _isCollectionsUnlocked, isPanelHidden));
            }
        }

        private bool IsPanelHiddenOnInit()
        {
            // Hidden only when the flag is set and the start-game response says the next spin will
            // be a free spin.
            return HideDuringFreeSpins && StartGameResponse.Spin.NextSpinWillBeFreeSpin;
        }

        private void AddSubscriptions()
        {
            // The subscription lives until DisposeToken is cancelled. The offset value itself is
            // ignored; any change just recomputes every watermark position.
            _eventAggregator.ViewPortOffset.SubscribeWithReplayWithCancellation(ViewPortOffsetChanged, DisposeToken);
                
            StateMachine.InitToIdle.Triggered += OnInitTriggered;
            StateMachine.InitToFreeSpinRecovery.Triggered += OnInitTriggered;
            StateMachine.InitToScatter.Triggered += OnInitTriggered;
            // MakeRequest carries the spin response with collection results. BeginMakeRequest
            // fires before it, when a spin starts.
            StateMachine.MakeRequest.ParamedEntered += OnMakeRequestParamEntered;
            StateMachine.BeginMakeRequest.ParamedEntering += OnSpin;
            StateMachine.EndOfFreeSpins.ParamedEntered += OnEndOfFreeSpinsEntered;
        }

        private void ViewPortOffsetChanged(float offset)
        {
            UpdateWatermarkPositions();
        }

        private void OnEndOfFreeSpinsEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // Shows the panel at the end of free spins whether or not HideDuringFreeSpins is set.
            _eventBusService.PublishSimple("BRITEVEX.Collections", "BRITEVEX.ShowCollectionsPanel");
        }

        private void RemoveSubscriptions()
        {
            StateMachine.InitToIdle.Triggered -= OnInitTriggered;
            StateMachine.InitToFreeSpinRecovery.Triggered -= OnInitTriggered;
            StateMachine.InitToScatter.Triggered -= OnInitTriggered;
            StateMachine.MakeRequest.ParamedEntered -= OnMakeRequestParamEntered;
            StateMachine.BeginMakeRequest.ParamedEntering -= OnSpin;
            StateMachine.EndOfFreeSpins.ParamedEntered -= OnEndOfFreeSpinsEntered;
        }

        private void AddEventBusSubscriptions()
        {
            // Each subscription handle is kept so OnDispose can release it.
            _subscriptions.Add(_eventBusService.SubscribeSimple("BRITEVEX.Collections", "BRITEVEX.TryToUnlockCollectionsPanel", OnTryToUnlockPanel));
            _subscriptions.Add(_eventBusService.SubscribeSimple("BRITEVEX.Collections", "BRITEVEX.CollectionsCriticalError", ReturnToLobby));

            // Listens to mini-game endings from the mini-game service, not the collections
            // channel. OnMiniGameEnded filters them by type.
            _subscriptions.Add(_eventBusService.Subscribe<MiniGameEventData>("BRITEVEX.MiniGameService", "OneClickMiniGameEnded", OnMiniGameEnded));
        }

        /// <summary>
        /// Does not flip the unlock flag itself. It raises the total bet to at least the bet of the
        /// feature's segment, and the flag changes only through segmentation events in HandleEvent.
        /// </summary>
        private void OnTryToUnlockPanel()
        {
            if (IsLockedDuringAutoSpins && GameEnvironment.SlotState.IsAutospins)
            {
                return;
            }

            var segmentValue = _totalBetSegmentation.GetSegmentByFeatureName(SegmentationFeatureId);
            var totalBet = _compositeTotalBet.GetTotalBetByCompositeTotalBet(segmentValue);
            _betCalculator.ChangeTotalBetHigherOrEqualThen(totalBet);
        }

        private void AddCollectionsPanel()
        {
            // Both lookups may return null. In that case the panel is not attached and only an
            // error is logged.
            _holder = GameEnvironment.RootScene.BfSearch<ControlNode>(CollectionsHolderId);
            _collectionsPanel = SceneFactory.CreateAndInitialize<AbstractNode>(CollectionsPanelPath);
            if (_holder != null && _collectionsPanel != null)
            {
                _holder.AddChild(_collectionsPanel);
                _isResourceAdded = true;
            }
            else
            {
                // The component keeps running without a panel, but no init payload is ever
                // published.
                Log.Error($"CollectionsComponent. Collections resources doesn't found in machine resource, machineId = {GameId}");
            }
        }

        /// <summary>
        /// Takes the first feature trigger of type EXTERNAL_COLLECTION with the Collection win type
        /// and parses its first value as JSON. When no such trigger exists, an empty
        /// CollectionsSetDto is still published, so the collections side gets an update on every
        /// spin.
        /// </summary>
        private void OnMakeRequestParamEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            var response = current.FeaturesTrigger.ByTriggerType("EXTERNAL_COLLECTION")
                .ByWinType(FeaturesType.Collection)
                .FirstOrDefault();
            var setDto = new CollectionsSetDto();
            if (response != null && response.Values[0] != null)
            {
                setDto = JsonConvert.DeserializeObject<CollectionsSetDto>(response.Values[0].ToString());
                if (setDto != null)
                {
                    AddPositionsInfo(setDto);
                    if (setDto.status == "COMPLETED")
                    {
                        // The reward check receives true when this spin was free or the next one
                        // will be. That flag decides whether the bottom panel is disabled.
                        CheckForReward(setDto, current.Spin.WasFreeSpin || current.Spin.NextSpinWillBeFreeSpin);
                    }
                }
            }

            _eventBusService.Publish("BRITEVEX.Collections", "BRITEVEX.UpdateCollections", setDto);
        }

        private void TryUpdateWatermarkPositions()
        {
            if (!_isInitWatermarkPositionsUpdated)
            {
                UpdateWatermarkPositions();
                _isInitWatermarkPositionsUpdated = true;
            }
        }

        /// <summary>
        /// Only the first reward is examined. Its skuId is read from the reward's info JSON,
        /// falling back to -1 when absent. Only the single skuId compared here offers the
        /// mini-game; any other value, including the fallback, is logged as unknown.
        /// </summary>
        private void CheckForReward(CollectionsSetDto setDto, bool isFreeSpinActive)
        {
            if (setDto.rewards != null)
            {
                var rewardDto = setDto.rewards.FirstOrDefault();
                if (rewardDto != null)
                {
                    var skuId = JsonConvert.DeserializeAnonymousType(rewardDto.info.ToString(), new {skuId = -1}).skuId;
                    if (skuId == 74)
                    {
                        // During free spins the bottom panel is left enabled, but the mini-game is
                        // still offered.
                        if(!isFreeSpinActive)
                            BottomPanelUtils.DisableBottomPanel(_machinesEventAggregator);
                        
                        PrepareMiniGame();
                    }
                    else
                    {
                        Log.Error($"CollectionsComponent. Unknown reward SkuId = {skuId}");
                    }
                }
            }
        }

        private void PrepareMiniGame()
        {
            // Sent with an empty first argument, this machine's GameId and the configured reward
            // type. OnMiniGameEnded later matches on that same type.
            var availableData = new MiniGameEventData(string.Empty, GameId, MiniGameTypeReward);
            _eventBusService.Publish("BRITEVEX.Collections", "BRITEVEX.CollectionsMiniGameRewardAvailable", availableData);
        }

        /// <summary>
        /// Runs as a spin request begins. Watermark positions are pushed the first time the next
        /// spin is regular. The skip notice is published on every spin.
        /// </summary>
        private void OnSpin(SpinResponseEx current, SpinResponseEx previous)
        {
            if (current.Spin.NextSpinWillBeRegular)
            {
                TryUpdateWatermarkPositions();
            }

            _eventBusService.PublishSimple("BRITEVEX.Collections", "BRITEVEX.SkipUpdateCollections");
        }

        private void AddPositionsInfo(CollectionsSetDto setDto)
        {
            // Collections without icons keep their positions unchanged. Positions are looked up on
            // the current response's view reels.
            foreach (var collection in setDto.collections)
            {
                if (collection.icons != null) collection.positions = GetPositions(collection.icons);
            }
        }

        private int[] GetPositions(int[] iconIds)
        {
            return new GetIconPositionsOnViewReelsCommand(iconIds, CurrentResponse.ViewReels).GetCommandResult();
        }

        private void ReturnToLobby()
        {
            // Triggered by a critical error on the collections channel; it sends the player back
            // to the all-games lobby.
            new BackToLobbyCommand(GameEnvironment.SlotEventDispatcher, ArenaDestination.LobbyAllGames).Execute();
        }

        private void OnMiniGameEnded(MiniGameEventData miniGameEventData)
        {
            // The bottom panel is re-enabled even if it was never disabled, for example when the
            // reward came during free spins.
            if (miniGameEventData.Type == MiniGameTypeReward)
            {
                BottomPanelUtils.EnableBottomPanel(_machinesEventAggregator);
                _eventBusService.PublishSimple("BRITEVEX.Collections", "BRITEVEX.TryToResetCollections");
            }
        }
    }
}
