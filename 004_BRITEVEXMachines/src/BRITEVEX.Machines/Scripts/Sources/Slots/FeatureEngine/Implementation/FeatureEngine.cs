/*
 * Turns spin and mini-game responses into data messages and plays one feature animation with them.
 * OnSpinResponse and OnMiniGameResponse replace _msg, the message that Run hands to the animation
 * manager. Run merges _msg with what the start-feature builder makes from the two latest spin
 * responses, and it moves Status from Ran to Idle, either at once or from the animation's
 * completion callback. Initialize subscribes to popup-cancel events for this feature id and lets
 * the main builder read the start-game response, and Dispose releases that subscription. Spin
 * history lives in two fields that each spin response shifts one step along.
 */
using System;
using System.Collections.Generic;
using ArtEngine.Base.ArtEngine;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using EventBus;
using SYDENOR.Common.Logging;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine.FeatureEngine.Contract;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Type;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.Machines.Slots.Systems.Jackpots;
using JetBrains.Annotations;
using Linq.Extras;
using XLog;

namespace BRITEVEX.Machines.SlotEngine.FeatureEngine.Implementation
{
    /// <summary>
    /// Класс, отвечающий за логику построения запуска пачки анимаций фичи
    /// </summary>
    [PublicAPI]
    public class FeatureEngine : IFeature, IDisposable
    {
        /// <summary>
        /// Shared by all instances; each log line carries FeatureId, AnimId and the trigger, so
        /// runs of different features can be told apart.
        /// </summary>
        private static readonly Logger Log                            = LogManager.Default.GetLogger("FeatureEngine");
        private readonly        BRITEVEX.Machines.SlotEngine.ArtEngine.Core.ArtEngine                 _artEngine;
        /// <summary>
        /// Message played by Run: it starts as the context and is replaced on each spin or
        /// mini-game response.
        /// </summary>
        private                 IDataMessage                      _msg;
        private readonly        IArtBuilder                       _artBuilder;
        /// <summary>
        /// Builder whose output is placed ahead of _msg in CreateFullDataMessage; at Run time it is
        /// fed the two most recent spin responses.
        /// </summary>
        private readonly        IArtBuilder                       _artBuilderOnStartFeature;
        private readonly        IDataMessage                      _context;
        private readonly        bool                              _isWait;
        private readonly        string                            _trigger;
        /// <summary>
        /// Response before _prevSpinResponse; both fields are null until spin responses arrive.
        /// </summary>
        private                 SpinResponseEx                    _prevPrevSpinResponse;
        /// <summary>
        /// Latest spin response already handled; ConvertResponsToMsg compares the incoming response
        /// against it when counting free spins won.
        /// </summary>
        private                 SpinResponseEx                    _prevSpinResponse;
        public                  CompositeMessage                  compositeMsg;
        public                  FeatureIdentifier                 Identifier { get; }
        public                  FeatureStatus                     Status     { get; }
        public readonly         string                            AnimId;
        public readonly         string                            FeatureId;
        private readonly        IEventBusSubscriber                _eventBusSubscriber;
        private                 bool                              isCancelled = false;
        /// <summary>
        /// Set by Initialize and released by Dispose.
        /// </summary>
        private                 IDisposable                       _subscription;

        public FeatureEngine(
                             BRITEVEX.Machines.SlotEngine.ArtEngine.Core.ArtEngine artEngine,
                             string                animId,
                             string                featureId,
                             IArtBuilder           artBuilder,
                             IArtBuilder           builderOnStartFeature,
                             IDataMessage          context,
                             bool                  isWait,
                             string                trigger,
                             IEventBusSubscriber    eventBusSubscriber)
        {
            _artEngine                = artEngine;
            AnimId                   = animId;
            FeatureId                 = featureId;
            _artBuilder               = artBuilder;
            _artBuilderOnStartFeature = builderOnStartFeature;
            _context                  = context;
            _isWait                   = isWait;
            _trigger                  = trigger;
            _eventBusSubscriber        = eventBusSubscriber;
            Identifier                = new FeatureIdentifier(FeatureId);
            Status                    = new FeatureStatus();
            // Until a response arrives, Run plays with the context message alone.
            _msg                      = _context;
        }

        public void OnSpinResponse(SpinResponseEx spinResponse)
        {
            // The main builder gets the new response, the one before it and the flat key/value
            // message of the new response.
            _msg                  = _artBuilder.Build(spinResponse, _prevSpinResponse, ConvertResponsToMsg(spinResponse));
            // Wraps the builder result with a fresh flat response message and the context, in that
            // order.
            _msg                  = new CompositeMessage(new List<IDataMessage>
                                                         {
                                                             _msg,
                                                             ConvertResponsToMsg(spinResponse),
                                                             _context
                                                         });
            // History shifts only after both ConvertResponsToMsg calls, because they read
            // _prevSpinResponse as the previous spin; afterwards _prevSpinResponse holds this
            // response and _prevPrevSpinResponse holds the one before it.
            _prevPrevSpinResponse = _prevSpinResponse;
            _prevSpinResponse     = spinResponse;
        }

        //so far it is a utility feature method, it doesn't involve artbuilders
        private IDataMessage ConvertResponsToMsg(SpinResponseEx spinResponse)
        {
            // The command compares the new and previous responses; the lambda accepts a difference
            // only when it is greater than 1, so 2 passes and 1 does not.
            var calculateFreeSpinsWonCommand = new CalculateFreeSpinsWonCommand(spinResponse, _prevSpinResponse, difference => difference > 1);
            calculateFreeSpinsWonCommand.Execute();
            var fsCount = calculateFreeSpinsWonCommand.Result;
            // True when the response has at least one win line.
            var isWinLines = spinResponse.WinLines.Count > 0;
            var isReelsJackpotShowPopupFeature = false;
            object outJackpotIds;
            // The jackpot popup flag is computed only when the context supplies a jackpotIds
            // entry; otherwise it stays false.
            if (_context != null && _context.TryGetMessage<object>("jackpotIds", out outJackpotIds))
                 isReelsJackpotShowPopupFeature = spinResponse.Jackpot.IsAnyJackpotWon(outJackpotIds.GetIntArr());
            var isFlyIcon = false;
            object outFlyIcon;
            // Likewise, the fly-icon flag is checked against the visible reels only when the
            // context supplies flyIconId.
            if (_context != null && _context.TryGetMessage<object>("flyIconId", out outFlyIcon))
                 isFlyIcon = ReelsProbe.DoReelsContainSymbolWithIndex(spinResponse.ViewReels, outFlyIcon.Int());
            // Consumers look these keys up by name, so renaming a key changes what they find.
            return new Message(
                               new Dictionary<string, object>
                               {
                                   {"Resp", spinResponse},
                                   {"Spin", spinResponse.Spin},
                                   {"AllWin", spinResponse.AllWins},
                                   {"Respin", spinResponse.Respin},
                                   {"StickyIcons", spinResponse.StickyIcons},
                                   {"Progressive", spinResponse.Progressive},
                                   {"DynamicIntProgressive", spinResponse.DynamicIntProgressive},
                                   {"Jackpot", spinResponse.Jackpot},
                                   {"CombinationModel", spinResponse.Combination},
                                   {"BetValue", spinResponse.Bet.BetValue},
                                   {"BetMultiplierValue", spinResponse.Bet.MultiplierValue},
                                   {"FreeSpinsAmount", spinResponse.FreeSpinsAmount},
                                   {"InitialFsWinAmount", spinResponse.InitialFsWinAmount},
                                   {"TotalFreeSpins", spinResponse.TotalFreeSpins},
                                   {"FsCount", fsCount},
                                   {"isWinLines", isWinLines},
                                   {"isReelsJackpotShowPopupFeature", isReelsJackpotShowPopupFeature},
                                   {"isFlyIcon", isFlyIcon},
                                   {"RandomWild", spinResponse.RandomWilds},
                                   {"BonusChoosenRoom", spinResponse.BonusChoosenRoom},
                                   {"NextSpinWillBeFirstFreeSpin", spinResponse.Spin.NextSpinWillBeFirstFreeSpin},
                                   {"FreeSpinModeId", spinResponse.FreeSpinModeId}
                               });
        }

        public void OnMiniGameResponse(SpinMiniGameWinResponse miniGameResponse)
        {
            // If _artBuilder does not implement IMiniGameArtBuilder, the null-conditional call
            // yields null.
            _msg = ((_artBuilder as IMiniGameArtBuilder)
                   ?.Build(miniGameResponse));
            // Unlike OnSpinResponse, the context is added only when it is non-null and no flat
            // response message is included; spin history is left as it was.
            if (_context != null) _msg = new CompositeMessage(new List<IDataMessage> {_msg, _context});
        }

        /// <summary>
        /// Plays the feature animation once with the merged message; any exception from building
        /// the message or starting the animation is logged and leaves the feature Idle.
        /// </summary>
        public void Run()
        {
            try
            {
                var animationManager = _artEngine.AnimationManager;
                Log.Info(LogCategory.Machine, $"FeatureEngine:Ran, FeatureId: {FeatureId}, AnimId: {AnimId}, _trigger: {_trigger}");
                // Status is set to Ran before playback, so observers see the feature as running
                // while the animation starts.
                Status.State = FeatureState.Ran;
                // When waiting, Idle is set only inside the callback passed to PlayAnimation, so
                // Status stays Ran until the animation manager invokes it.
                if (_isWait)
                {
                    animationManager.PlayAnimation(FeatureId, AnimId, _trigger, CreateFullDataMessage(), () =>
                                                                                                             {
                                                                                                                Log.Info(LogCategory.Machine, $"FeatureEngine:Idle, FeatureId: {FeatureId}, AnimId: {AnimId}, _trigger: {_trigger}");
                                                                                                                Status.State = FeatureState.Idle;
                                                                                                             });
                }
                else
                {
                    // Without waiting, Status goes to Idle right after the animation is started,
                    // whether or not it has finished.
                    animationManager.PlayAnimation(FeatureId, AnimId, _trigger, CreateFullDataMessage());
                    Log.Info(LogCategory.Machine, $"FeatureEngine:Idle, FeatureId: {FeatureId}, AnimId: {AnimId}, _trigger: {_trigger}");
                    Status.State = FeatureState.Idle;
                }
            }
            catch (Exception e)
            {
                // Setting Idle here keeps a failed run from leaving the feature stuck in Ran.
                Log.Error(LogCategory.Machine, $"FeatureEngine:Fail, FeatureId: {FeatureId}, AnimId: {AnimId}, _trigger: {_trigger} Exception:{e}");
                Status.State = FeatureState.Idle;
            }
        }

        /// <summary>
        /// Only changes Status; nothing is sent to the animation manager, so an animation already
        /// playing is not stopped by this call.
        /// </summary>
        public void TrySkip() { Status.State = FeatureState.Idle; }

        /// <summary>
        /// Subscribes to PopupCancelled on the ConfigEvents channel and marks this instance
        /// cancelled when the event's FeatureId matches; it then passes the start-game response to
        /// the main builder. A second call replaces the held subscription without releasing the
        /// first.
        /// </summary>
        public void Initialize(StartGameResponseEx response)
        {
            _subscription = _eventBusSubscriber.Subscribe<FeatureDtoEvent>("ConfigEvents", "PopupCancelled", featureDtoEvent =>
                {
                    if (featureDtoEvent.FeatureId == FeatureId)
                        isCancelled = true;
                });
            _artBuilder.OnInitialize(response);
        }

        /// <summary>
        /// Does nothing if Initialize was never called.
        /// </summary>
        public void Dispose() { _subscription?.Dispose(); }

        /// <summary>
        /// The start-feature builder's output comes first, then _msg; before any spin response,
        /// both responses passed to it are null.
        /// </summary>
        private IDataMessage CreateFullDataMessage()
        {
            return new CompositeMessage(new List<IDataMessage>
                                        {
                                            _artBuilderOnStartFeature.Build(_prevSpinResponse, _prevPrevSpinResponse, Message.EmptyMsg),
                                            _msg
                                        });
        }
    }
}
