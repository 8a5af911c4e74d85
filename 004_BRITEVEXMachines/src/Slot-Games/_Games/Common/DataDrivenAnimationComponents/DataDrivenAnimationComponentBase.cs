/*
 * Builds the timed action sequences that make up a slot game's spin and bonus presentation. Reel
 * start, reel stop and feature data arrive through events and are cached in fields. The later
 * builders read those fields, so the events have to be handled first. Overridable hooks return
 * feature animations looked up by key from an optional art engine, or zero-length empty actions
 * when there is no engine. Other helpers lock and unlock the bottom panel, play sounds and push
 * balance and win updates. The bonus subclass registers lazy builders on three state machine
 * transitions and assembles them from these hooks and the cached data.
 */
using System;
using System.Collections.Generic;
using AbstractState = Evtero.Fsm.AbstractState;
using IEventBusPublisher = global::EventBus.IEventBusPublisher;
using EmptyIntervalAction = Evtero.Actions.Interval.EmptyIntervalAction;
using ActionHelpers = Evtero.Ext.ActionHelpers;
using IEvent = global::Core.Controllers.Infra.Events.IEvent;
using ReelEngine = global::ReelsEngine.ReelEngine;
using IReelSoundModel = global::ReelsEngine.IReelSoundModel;
using SimpleEventWithId = global::BRITEVEX.SlotEventDispatcher.SimpleEventWithId;
using GameStateMachine = global::ReelsEngine.BaseGame.StateMachine.GameStateMachine<global::BRITEVEX.Machines.Networking.Model.SpinResponseEx>;
using MakeRequestToStopBonus = global::ReelsEngine.BaseGame.StateMachine.Transitions.MakeRequestToStopBonus<global::BRITEVEX.Machines.Networking.Model.SpinResponseEx>;
using StateParamedAction = global::ReelsEngine.BaseGame.StateMachine.States.StateParamedAction<global::BRITEVEX.Machines.Networking.Model.SpinResponseEx>;
using SpinResponseEx = global::BRITEVEX.Machines.Networking.Model.SpinResponseEx;
using Sounds = global::ReelsEngine.BaseGame.ActionPlans.Sounds;
using Spin = global::ReelsEngine.BaseGame.ActionPlans.Spin;
using DispatchEventAction = global::BRITEVEX.AnimationActions.DispatchEventAction;
using FuncIntervalAction = global::Evtero.Actions.Interval.FuncIntervalAction;
using ReelsStartAnimationDto = global::BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel.ReelsStartAnimationDto;
using ReelsStopAnimationDto = global::BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel.ReelsStopAnimationDto;
using ManualWinAmountEvent = global::BRITEVEX.Machines.Slots.Games.Common.ManualBalance.ManualWinAmountEvent;
using ManualBalanceEvent = global::BRITEVEX.Machines.Slots.Games.Common.ManualBalance.ManualBalanceEvent;
using FeatureBuilderEvent = global::BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.FeatureBuilderEvent;
using FeaturesEventDto = global::BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.FeaturesEventDto;
using ReelsActionStopEvent = global::BRITEVEX.Machines.Slots.Games.Common.ReelActions.ReelsActionStopEvent;
using ReelsActionStartEvent = global::BRITEVEX.Machines.Slots.Games.Common.ReelActions.ReelsActionStartEvent;
using PostponedEmotionSoundsEvent = global::BRITEVEX.Machines.Slots.Games.Common.PostponedEmotionSounds.PostponedEmotionSoundsEvent;
using IFeatureBuilderInfo = global::BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent.IFeatureBuilderGeneralInfo;
using ReelsAnimationBuilderComponent = global::BRITEVEX.Machines.Slots.Games.Common.ReelActions.ReelsAnimationBuilderComponent;
using ArtEngineComponent = global::BRITEVEX.Machines.SlotEngine.ArtEngine.Core.ArtEngineComponent;
using SlotComponentBase = global::BRITEVEX.Machines.Slots.Components.SlotComponentBase;
using StateMachineExtensions = global::BRITEVEX.Machines.Slots.StateMachineExtensions;
using IActionBuilder = global::BRITEVEX.Machines.Slots.Games.Common.Actions.Builders.IActionBuilder;
using ParallelActionBuilder = global::BRITEVEX.Machines.Slots.Games.Common.Actions.Builders.ParallelActionBuilder;
using SeriesActionBuilder = global::BRITEVEX.Machines.Slots.Games.Common.Actions.Builders.SeriesActionBuilder;

namespace BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents
{
    using AbstractIntervalAction = global::Evtero.Actions.AbstractIntervalAction;
    using SeriesAction = global::Evtero.Actions.SeriesAction;
    using GameStateMachine = global::ReelsEngine.BaseGame.StateMachine.GameStateMachine<global::BRITEVEX.Machines.Networking.Model.SpinResponseEx>;
    public abstract class DataDrivenAnimationComponentBase : SlotComponentBase
    {
        /// <summary>
        /// Raises the bottom panel and cheat area enable and disable signals used by the panel
        /// helpers below.
        /// </summary>
        protected readonly MachinesEventAggregator MachinesEventAggregator;
        /// <summary>
        /// Builds the reel stop animation from the cached stop data in the bonus subclass.
        /// </summary>
        protected readonly ReelsAnimationBuilderComponent ReelsAnimationBuilderComponent;
        /// <summary>
        /// May be null. Then no state machine handlers are attached, and each feature hook that
        /// consults it returns an empty action instead.
        /// </summary>
        protected readonly ArtEngineComponent ArtMainEngine;

        /// <summary>
        /// Set only by HandleEvent from a reel start event, and null until one arrives.
        /// GetWaitForStopAction iterates it, so that event must come first.
        /// </summary>
        protected ReelsStartAnimationDto ReelsStartAnimationDto;
        protected ReelsStopAnimationDto ReelsStopAnimationDto;
        protected FeaturesEventDto FeaturesEventDto;

        public DataDrivenAnimationComponentBase(MachinesEventAggregator machinesEventAggregator,
            ReelsAnimationBuilderComponent reelsAnimationBuilderComponent,
            ArtEngineComponent artMainEngine = null)
        {
            MachinesEventAggregator = machinesEventAggregator;
            ReelsAnimationBuilderComponent = reelsAnimationBuilderComponent;
            ArtMainEngine = artMainEngine;
        }

        /// <summary>
        /// The three cached event types are stored and answered with false without reaching the
        /// base handler. Every other event goes to the base class. A later event of the same type
        /// overwrites the cached value.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            var reelStopEvent = e as ReelsActionStopEvent;
            if (reelStopEvent != null)
            {
                ReelsStopAnimationDto = reelStopEvent.ReelsStopAnimationDto;
                return false;
            }

            var reelStartEvent = e as ReelsActionStartEvent;
            if (reelStartEvent != null)
            {
                ReelsStartAnimationDto = reelStartEvent.ReelsStartAnimationDto;
                return false;
            }

            var featuresEvent = e as FeatureBuilderEvent;
            if (featuresEvent != null)
            {
                FeaturesEventDto = featuresEvent.FeaturesEventDto;
                return false;
            }
            return base.HandleEvent(e);
        }

        /// <summary>
        /// Attaches the scatter handler on start and detaches it in OnStop under the same null
        /// check, so attach and detach stay paired.
        /// </summary>
        protected override void OnStart()
        {
            if (ArtMainEngine != null)
            {
                StateMachine.Scatter.ParamedEntered += RunScatterOnParamedEntered;
            }
        }

        protected override void OnStop()
        {
            if (ArtMainEngine != null)
            {
                StateMachine.Scatter.ParamedEntered -= RunScatterOnParamedEntered;
            }
        }

        /// <summary>
        /// Attaches four free-spin and request handlers, and OnDispose removes the same four. Both
        /// steps are guarded by the same ArtMainEngine check, so nothing is removed that was not
        /// added.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();

            if (ArtMainEngine != null)
            {
                StateMachine.BeginFreeSpins.ParamedEntered += RunAnimationsFS;
                StateMachine.BeginFreeSpins.ParamedExited += RunBeginFSParamExited;
                StateMachine.BeginMakeRequest.ParamedEntering += RunAnimationsRecoveryRequest;
                StateMachine.EndOfFreeSpins.Exited += RunAnimationsRecoveryExited;
            }
        }

        protected override void OnDispose()
        {
            if (ArtMainEngine != null)
            {
                StateMachine.BeginFreeSpins.ParamedEntered -= RunAnimationsFS;
                StateMachine.BeginFreeSpins.ParamedExited -= RunBeginFSParamExited;
                StateMachine.BeginMakeRequest.ParamedEntering -= RunAnimationsRecoveryRequest;
                StateMachine.EndOfFreeSpins.Exited -= RunAnimationsRecoveryExited;
            }
            // The base dispose runs only after these handlers are detached.
            base.OnDispose();
        }

        /// <summary>
        /// Each of these handlers ignores both responses. It builds the animation whose key is the
        /// event's path string and starts it on the root scene without waiting. They run only when
        /// an art engine was supplied, because attachment is guarded by that check.
        /// </summary>
        private void RunScatterOnParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            var action = ArtMainEngine.BuildAnimation("StateMachine.Scatter.ParamedEntered");
            ActionHelpers.StartActionAsync(GameEnvironment.RootScene, action);
        }

        private void RunBeginFSParamExited(SpinResponseEx current, SpinResponseEx previous)
        {
            var action = ArtMainEngine.BuildAnimation("StateMachine.BeginFreeSpins.ParamedExited");
            ActionHelpers.StartActionAsync(GameEnvironment.RootScene, action);
        }

        private void RunAnimationsRecoveryExited()
        {
            var action = ArtMainEngine.BuildAnimation("StateMachine.EndOfFreeSpins.Exited");
            ActionHelpers.StartActionAsync(GameEnvironment.RootScene, action);
        }

        private void RunAnimationsRecoveryRequest(SpinResponseEx current, SpinResponseEx previous)
        {
            var action = ArtMainEngine.BuildAnimation("StateMachine.BeginMakeRequest.ParamedEntering");
            ActionHelpers.StartActionAsync(GameEnvironment.RootScene, action);
        }

        private void RunAnimationsFS(SpinResponseEx current, SpinResponseEx previous)
        {
            var action = ArtMainEngine.BuildAnimation("StateMachine.BeginFreeSpins.ParamedEntered");
            ActionHelpers.StartActionAsync(GameEnvironment.RootScene, action);
        }

        /// <summary>
        /// Wraps a dispatch of the line-clearing event, with id only and null data, as an action
        /// that can sit inside a sequence.
        /// </summary>
        protected AbstractIntervalAction GetClearLineAction()
        {
            return new DispatchEventAction(GameEnvironment.SlotEventDispatcher,
                new SimpleEventWithId("ClearAllDrawableLinesEvent", (BRITEVEX.SlotEventDispatcher.IEventData)null),
                true);
        }

        /// <summary>
        /// Starts the model's start-spin sound looping. StopStartSpinSound fades out the same
        /// sound, so an override of one usually needs the matching override of the other.
        /// </summary>
        protected virtual AbstractIntervalAction PlayStartSpinSound(IReelSoundModel soundModel)
        {
            return Sounds.PlayLooping(soundModel.GetStartSpinSound());
        }

        protected virtual AbstractIntervalAction StopStartSpinSound(IReelSoundModel soundModel)
        {
            return Sounds.FadeStop(soundModel.GetStartSpinSound());
        }

        /// <summary>
        /// Raises the bottom panel signal and then the cheat area signal, in series.
        /// GetEnableBottomPanelAction is its counterpart and raises the two enable signals in the
        /// same order.
        /// </summary>
        protected AbstractIntervalAction GetDisableBottomPanelAction()
        {
            return new SeriesAction(
                new FuncIntervalAction(() => { MachinesEventAggregator.DisableBottomPanel.Raise(); }, true),
                new FuncIntervalAction(() => { MachinesEventAggregator.DisableCheatArea.Raise(); }, true)
            );
        }

        protected AbstractIntervalAction GetEnableBottomPanelAction()
        {
           return new SeriesAction(
               new FuncIntervalAction(() => { MachinesEventAggregator.EnableBottomPanel.Raise(); }, true),
               new FuncIntervalAction(() => { MachinesEventAggregator.EnableChaetArea.Raise(); }, true)
           );
        }

        /// <summary>
        /// The amounts are captured when the action is built, not when it runs. Each event is sent
        /// only for a positive value. For example, totalWin 0 and balance 150 send only a
        /// ManualBalanceEvent. Unlike the other function actions here, it passes false as the flag.
        /// </summary>
        protected AbstractIntervalAction ManualUpdateBalanceAction(double totalWin, double balance)
        {
            return new FuncIntervalAction(() =>
            {
                if (totalWin > 0)
                {
                    Parent.DispatchDivingEvent(new ManualWinAmountEvent(totalWin));
                }
                if (balance > 0)
                {
                    Parent.DispatchDivingEvent(new ManualBalanceEvent(balance));
                }
            }, false);
        }

        /// <summary>
        /// Uses the free-spin sound model while autospins are on, and the regular one otherwise.
        /// </summary>
        protected virtual IReelSoundModel GetRegularSoundModel()
        {
            return GameEnvironment.SlotState.IsAutospins ? 
                GameEnvironment.FreeSpinSoundModel : 
                GameEnvironment.RegularSpinSoundModel;
        }

        /// <summary>
        /// Queues the win amount for the emotion sounds by sending an event down from the parent.
        /// If there is no parent, it sends nothing.
        /// </summary>
        protected virtual AbstractIntervalAction PushEmotionSound(double winAmount)
        {
            return new FuncIntervalAction(() =>
                    {
                        Parent?.DispatchDivingEvent(new PostponedEmotionSoundsEvent(winAmount));
                    }, true);
        }

        /// <summary>
        /// It is false when there is no previous response. It is true when the previous response
        /// already had free spins, whatever the current one holds. It is also true when the
        /// previous response had none and the current one begins them. For example, previous Count
        /// 0 with current IsBegin true gives true. Previous Count 0 with IsBegin false gives false.
        /// The current response is read only in the Count 0 case.
        /// </summary>
        protected bool FreeSpinWasNotInterrupted(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return previousResponse != null &&
                ((previousResponse.FreeSpins.Count == 0 && currentResponse.FreeSpins.IsBegin) ||
                 previousResponse.FreeSpins.Count > 0);
        }

        /// <summary>
        /// Always returns an empty action, even when an art engine is present. This differs from
        /// the engine-backed hooks below.
        /// </summary>
        protected virtual AbstractIntervalAction GetFeatureAnimationBeforeReelsStart()
        {
            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// Each of these feature hooks asks the art engine for the animation keyed by its own
        /// method name. Without an engine it returns a zero-length empty action, so a sequence that
        /// includes it still runs through.
        /// </summary>
        protected virtual AbstractIntervalAction GetFeatureAnimationDuringReelsStart()
        {
            if (ArtMainEngine != null)
            {
                return ArtMainEngine.BuildAnimation("GetFeatureAnimationDuringReelsStart");
            }
            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction GetFeatureAnimationBeforeReelsStop()
        {
            if (ArtMainEngine != null)
            {
                return ArtMainEngine.BuildAnimation("GetFeatureAnimationBeforeReelsStop");
            }
            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction GetFeatureAnimationAfterReelsStop()
        {
            if (ArtMainEngine != null)
            {
                return ArtMainEngine.BuildAnimation("GetFeatureAnimationAfterReelsStop");
            }
            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction GetFeatureAnimationBeforeWinLines()
        {
            if (ArtMainEngine != null)
            {
                return ArtMainEngine.BuildAnimation("GetFeatureAnimationBeforeWinLines");
            }
            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// Like the before-reels-start hook, this returns an empty action whether or not there is
        /// an engine.
        /// </summary>
        protected virtual AbstractIntervalAction GetFeatureAnimationBeforeGeneralWinLines()
        {
            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction GetFeatureAnimationDuringGeneralWinLines()
        {
            if (ArtMainEngine != null)
            {
                return ArtMainEngine.BuildAnimation("GetFeatureAnimationDuringGeneralWinLines");
            }
            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction GetFeatureAnimationAfterGeneralWinLines()
        {
            if (ArtMainEngine != null)
            {
                return ArtMainEngine.BuildAnimation("GetFeatureAnimationAfterGeneralWinLines");
            }
            return new EmptyIntervalAction(0);
        }

        protected virtual AbstractIntervalAction GetFeatureAnimationAfterWinLines()
        {
            if (ArtMainEngine != null)
            {
                return ArtMainEngine.BuildAnimation("GetFeatureAnimationAfterWinLines");
            }
            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// Returns an empty action with a fixed 1000 duration instead of zero, so it acts as a
        /// pause.
        /// </summary>
        protected virtual AbstractIntervalAction GetNoWinLinesDelayAction()
        {
            return new EmptyIntervalAction(1000);
        }

        /// <summary>
        /// Wraps the given actions between the disable and enable panel actions in one series. For
        /// example, two actions give an array of four: disable, first, second, enable. Passing none
        /// still disables and then re-enables.
        /// </summary>
        protected AbstractIntervalAction RunWithDisabledBottomPanel(params AbstractIntervalAction[] actions)
        {
            var result = new AbstractIntervalAction[actions.Length + 2];
            result[0] = GetDisableBottomPanelAction();
            Array.Copy(actions, 0, result, 1, actions.Length);
            result[result.Length - 1] = GetEnableBottomPanelAction();
            return new SeriesAction(result);
        }

        /// <summary>
        /// Waits in parallel for every reel engine in the cached start data. It skips null entries
        /// and engines that IsReelEngineActive rejects. For example, with three entries and entry 1
        /// null, it waits on engines 0 and 2. The start data must already have been received.
        /// </summary>
        protected virtual AbstractIntervalAction GetWaitForStopAction()
        {
            IActionBuilder parallelBuilder = ParallelActionBuilder.CreateActionBuilder();
            for (var index = 0; index < ReelsStartAnimationDto.EngineReelsStartAnimationDtos.Count; index++)
            {
                if (ReelsStartAnimationDto.EngineReelsStartAnimationDtos[index] != null && IsReelEngineActive(index))
                {
                    ReelEngine reelEngine = ReelsStartAnimationDto.EngineReelsStartAnimationDtos[index].ReelEngine;
                    parallelBuilder.Add(Spin.WaitForSlotStop(reelEngine));
                }
            }
            return parallelBuilder.Build();
        }

        /// <summary>
        /// Lets subclasses exclude reel engines from the stop wait by index. This default includes
        /// every one.
        /// </summary>
        protected virtual bool IsReelEngineActive(int reelEngineIndex)
        {
            return true;
        }

        /// <summary>
        /// Publishes the lock messages for the bottom panel and the cheat area in parallel on the
        /// bottom panel channel, each tagged with the feature id. EnableBottomPanelByFeatureId
        /// publishes the unlock messages on the same channel with the same id.
        /// </summary>
        protected AbstractIntervalAction DisableBottomPanelByFeatureId(IEventBusPublisher eventBusPublisher, string featureId)
        {
            return new Evtero.Actions.Interval.ParallelInterval(
                new FuncIntervalAction(() =>
                {
                    eventBusPublisher.Publish("BRITEVEX.Machines:BottomPanel", "BottomPanelLockByManager", featureId);
                }, true),
                new FuncIntervalAction(() =>
                {
                    eventBusPublisher.Publish("BRITEVEX.Machines:BottomPanel", "CheatAreaLockByManager", featureId);
                }, true)
            );
        }

        /// <summary>
        /// The doActionOnEnd value is passed as the flag to both publishing actions.
        /// </summary>
        protected AbstractIntervalAction EnableBottomPanelByFeatureId(IEventBusPublisher eventBusPublisher, string featureId, bool doActionOnEnd = true)
        {
            return new Evtero.Actions.Interval.ParallelInterval(
                new FuncIntervalAction(() =>
                {
                    eventBusPublisher.Publish("BRITEVEX.Machines:BottomPanel", "BottomPanelUnlockByManager", featureId);
                }, doActionOnEnd),
                new FuncIntervalAction(() =>
                {
                    eventBusPublisher.Publish("BRITEVEX.Machines:BottomPanel", "CheatAreaUnLockByManager", featureId);
                }, doActionOnEnd)
            );
        }
    }

    /// <summary>
    /// Adds stop, stop-to-bonus and bonus-to-free-spin presentations built from the base hooks and
    /// the cached reel and feature data.
    /// </summary>
    public class DataDrivenBonusAnimationComponent : DataDrivenAnimationComponentBase
    {
        private readonly ArtEngineComponent _artMainEngine;

        public DataDrivenBonusAnimationComponent(MachinesEventAggregator machinesEventAggregator, ReelsAnimationBuilderComponent reelsAnimationBuilderComponent, ArtEngineComponent artMainEngine = null) 
            : base(machinesEventAggregator, reelsAnimationBuilderComponent, artMainEngine)
        {
            _artMainEngine = artMainEngine;
        }

        /// <summary>
        /// Registers builders that the state machine calls with the current and previous responses
        /// when a transition runs. Because building is lazy, the cached event data is read at that
        /// point and not here. This override does not call base.OnInitialize, so the base class's
        /// free-spin and request handlers are not attached for this type.
        /// </summary>
        protected override void OnInitialize()
        {
            GameStateMachine fsm = GameEnvironment.GameStateMachine;
            StateMachineExtensions.SetLazyAnimation(fsm.MakeRequestToStopBonus, BuildStopSpinAnimation);
            StateMachineExtensions.SetLazyAnimation(fsm.StopToBonus, BuildStopToBonusAnimation);
            StateMachineExtensions.SetLazyAnimation(fsm.BonusToBeginFreeSpin, BuildBonusToBeginFreeSpinAnimation);
        }

        /// <summary>
        /// Builds a series in this order: the before-stop hook, the reel stop animation from the
        /// cached stop data, a fade of the start-spin sound, then the after-stop hook.
        /// </summary>
        protected virtual AbstractIntervalAction BuildStopSpinAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return new SeriesAction(
                GetFeatureAnimationBeforeReelsStop(),
                ReelsAnimationBuilderComponent.BuildReelsStopAnimation(ReelsStopAnimationDto),
                StopStartSpinSound(GetRegularSoundModel()),
                GetFeatureAnimationAfterReelsStop()
                );
        }

        /// <summary>
        /// The bonus-to-free-spin and stop-to-bonus transitions both produce the same bonus
        /// animation unless one of them is overridden.
        /// </summary>
        protected virtual AbstractIntervalAction BuildBonusToBeginFreeSpinAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return BuildBonusAnimation(currentResponse, previousResponse);
        }

        protected virtual AbstractIntervalAction BuildStopToBonusAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            return BuildBonusAnimation(currentResponse, previousResponse);
        }

        /// <summary>
        /// Reads the cached "Win Lines" feature group, so feature data must have arrived. The
        /// before and after win-line hooks always run. The general win-line block runs between them
        /// only if the group is available. That block is the before hook, then the emotion sound,
        /// the during hook and the win line animation in parallel, then the after hook.
        /// </summary>
        protected virtual AbstractIntervalAction BuildBonusAnimation(SpinResponseEx currentResponse, SpinResponseEx previousResponse)
        {
            IFeatureBuilderInfo generalGroupInfo = FeaturesEventDto.GetFeatureBuilderInfo("Win Lines");
            var actions = new List<AbstractIntervalAction>();
            actions.Add(GetFeatureAnimationBeforeWinLines());
            if (generalGroupInfo.IsAvailable)
            {
                actions.Add(GetFeatureAnimationBeforeGeneralWinLines());
                actions.Add(new Evtero.Actions.Interval.ParallelInterval(
                    PushEmotionSound(currentResponse.WinAmount),
                    GetFeatureAnimationDuringGeneralWinLines(),
                    GetWinLineFeatureAnimation(currentResponse)
                ));
                actions.Add(GetFeatureAnimationAfterGeneralWinLines());
            }
            actions.Add(GetFeatureAnimationAfterWinLines());
            return SeriesActionBuilder.CreateActionBuilder().Build(actions);
        }

        /// <summary>
        /// Plays the two named win-line animations from the cached feature data one after the
        /// other.
        /// </summary>
        protected virtual AbstractIntervalAction GetWinLineFeatureAnimation(SpinResponseEx currentResponse)
        {
            return new SeriesAction(
                FeaturesEventDto.GetAnimationById("Win Lines", "General win lines Set"),
                FeaturesEventDto.GetAnimationById("Win Lines", "Special icons win line animation Set")
            );
        }
    }
}
