/*
 * Answers StartBonusFreeSpin requests on the event bus. It queues a sequence of actions on an
 * animation-player channel named after the bonus game's Guid, plays the channel, and replies once
 * it finishes. The sequence locks the bottom panel and cheat area, publishes a postponed
 * bonus-game start, starts the BonusGameFeature, resumes the state machine, unlocks the panels,
 * and ends with a shared WaitAction. That action's Skip flag is set when the EndOfFreeSpins state
 * is exited. It is also set when one of four SM.BonusGame failure events arrives for the same
 * Guid, which additionally records the event name as the error and stops the channel.
 */
namespace BRITEVEX.Machines.Slots.Components.StartBonusFreeSpin
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using AnimationPlayer;
    using AnimationPlayer.Contracts;
    using AnimationPlayer.Events.Params;
    using global::BonusGame.Api.Model.Dto;
    using Dto;
    using global::EventBus;
    using global::EventBus.Events.Data;
    using global::EventBus.Request.Subscribe;
    using Games.Common.AnimationPlayer;
    using Games.Common.FeatureManager.AbstractAction;
    using Evtero.Actions;
    using Evtero.Actions.Interval;
    using Evtero.Ext;
    using ReelsEngine.BaseGame;

    #endregion

    public class StartBonusFreeSpinComponent : SlotComponentBase
    {
        private readonly IEventBusService _eventBusService;
        private readonly IChannelControllable _animationPlayer;
        /// <summary>
        /// Last action of every channel. Its Skip flag is reset for each request and set by the
        /// EndOfFreeSpins exit handler and by the error handler.
        /// </summary>
        private readonly WaitAction _waitFreeSpinEnd;
        /// <summary>
        /// Guid of the request being served; failure events for any other Guid are ignored. A new
        /// request overwrites it, so only one bonus game is tracked at a time.
        /// </summary>
        private string _bonusGameGuid;
        /// <summary>
        /// Name of the failure event received for the current request, or null. It decides
        /// FinishCorrectly in the reply.
        /// </summary>
        private string _errorMessage;

        /// <summary>
        /// Channel used for the current request, cleared once the reply is built.
        /// </summary>
        private string _myChannel;
        /// <summary>
        /// Bus subscriptions made in OnInitialize and disposed in OnDispose.
        /// </summary>
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        public StartBonusFreeSpinComponent(
            IEventBusService eventBusService,
            AnimationPlayerComponent animationPlayerComponent)
        {
            this._eventBusService = eventBusService;
            this._animationPlayer = animationPlayerComponent.AnimationPlayer;
            this._waitFreeSpinEnd = new WaitAction();
        }

        protected override void OnStart()
        {
            base.OnStart();
            // Attached on start and detached on stop, so an EndOfFreeSpins exit only reaches the
            // wait action while the component runs.
            this.GameEnvironment.GameStateMachine.EndOfFreeSpins.Exited += this.OnEndOfFreeSpinsEntered;
        }

        protected override void OnStop()
        {
            this.GameEnvironment.GameStateMachine.EndOfFreeSpins.Exited -= this.OnEndOfFreeSpinsEntered;
            base.OnStop();
        }

        protected override void OnDispose()
        {
            this._subscriptions.DisposeAll();
            this._subscriptions.Clear();
            base.OnDispose();
        }

        private void OnEndOfFreeSpinsEntered()
        {
            // Sets Skip on the channel's final wait action. StartBonusGame clears it again before
            // queuing the next sequence.
            this._waitFreeSpinEnd.Skip = true;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The status returned by the request handler is the reply to the requester. The four
            // subscriptions below route the bonus-game service's failure events to
            // ErrorOnBonusStart, with the event name as the error message.
            this._subscriptions.Add(
                    this._eventBusService.SubscribeRequest<BonusGameDataDto, BonusFreeSpinStatus>(
                            StartBonusFreeSpinEventBusData.BonusFreeSpinTopic,
                            StartBonusFreeSpinEventBusData.StartBonusFreeSpinEvent,
                            this.StartBonusGame));

            this._subscriptions.Add(
                    this._eventBusService.Subscribe<BonusGameData>(
                            "SM.BonusGame",
                            "NoBonusGameStarted",
                            data => this.ErrorOnBonusStart(data, "NoBonusGameStarted")));

            this._subscriptions.Add(
                    this._eventBusService.Subscribe<BonusGameData>(
                            "SM.BonusGame",
                            "BonusGameServiceUnavailable",
                            data => this.ErrorOnBonusStart(data, "BonusGameServiceUnavailable")));

            this._subscriptions.Add(
                    this._eventBusService.Subscribe<BonusGameData>(
                            "SM.BonusGame",
                            "BonusGameCannotStart",
                            data => this.ErrorOnBonusStart(data, "BonusGameCannotStart")));

            this._subscriptions.Add(
                    this._eventBusService.Subscribe<BonusGameData>(
                            "SM.BonusGame",
                            "BonusGameResourcesUnavailable",
                            data => this.ErrorOnBonusStart(data, "BonusGameResourcesUnavailable")));
        }

        private void ErrorOnBonusStart(BonusGameData data, string errorMessage)
        {
            // Failure events for an earlier or unrelated bonus game are ignored by comparing
            // Guids.
            if (this._bonusGameGuid != data.Guid)
            {
                return;
            }

            // The error is stored first, so it is already set whenever StartBonusGame builds its
            // reply from _errorMessage.
            this._errorMessage = errorMessage;

            this._waitFreeSpinEnd.Skip = true;
            this._animationPlayer.StopChannel(this._myChannel);
        }

        private async Task<BonusFreeSpinStatus> StartBonusGame(
            BonusGameDataDto bonusGameDataDto,
            CancellationTokenSource token)
        {
            // The int LaunchMode is cast straight to BonusLaunchModes, so a value outside the enum
            // passes through unchanged.
            var bonusGameData = new BonusGameData(
                    bonusGameDataDto.Guid,
                    bonusGameDataDto.SkinId,
                    bonusGameDataDto.Type,
                    (BonusLaunchModes)bonusGameDataDto.LaunchMode);

            // Resetting _errorMessage and Skip keeps a previous request's failure or free-spin end
            // from carrying into this one.
            this._bonusGameGuid = bonusGameDataDto.Guid;
            this._errorMessage = null;

            this._myChannel = "BonusFreeSpin_" + bonusGameData.Guid;
            this._waitFreeSpinEnd.Skip = false;

            // Actions are added in this order: panel and cheat-area locks, the postponed
            // bonus-game start, the feature start, the state-machine resume, the unlocks, and the
            // wait last.
            this._animationPlayer.AddInChannel(
                    this._myChannel,
                    new FuncIntervalAction(
                            () => this._eventBusService.Publish(
                                    "SM.Machines:BottomPanel",
                                    "BottomPanelLockByManager",
                                    this._myChannel),
                            true));
            this._animationPlayer.AddInChannel(
                    this._myChannel,
                    new FuncIntervalAction(
                            () => this._eventBusService.Publish(
                                    "SM.Machines:BottomPanel",
                                    "CheatAreaLockByManager",
                                    this._myChannel),
                            true));
            this._animationPlayer.AddInChannel(
                    this._myChannel,
                    new FuncIntervalAction(
                            () => this._eventBusService.Publish(
                                    "SM.BonusGame",
                                    "PostponedStartBonusGame",
                                    bonusGameData),
                            true));
            this._animationPlayer.AddInChannel(
                    this._myChannel,
                    new StartFeatureAction(
                            "BonusGameFeature",
                            0,
                            this.GameEnvironment.SlotEventDispatcher));
            this._animationPlayer.AddInChannel(
                    this._myChannel,
                    new FuncIntervalAction(
                            () => this._eventBusService.Publish(
                                    "SM.Machines:SlotActivities",
                                    "MachinesEventBusConstants.ResumeStateMachineFromIdle",
                                    string.Empty),
                            true));
            this._animationPlayer.AddInChannel(
                    this._myChannel,
                    new FuncIntervalAction(
                            () => this._eventBusService.Publish(
                                    "SM.Machines:BottomPanel",
                                    "BottomPanelUnlockByManager",
                                    this._myChannel),
                            true));
            this._animationPlayer.AddInChannel(
                    this._myChannel,
                    new FuncIntervalAction(
                            () => this._eventBusService.Publish(
                                    "SM.Machines:BottomPanel",
                                    "CheatAreaUnLockByManager",
                                    this._myChannel),
                            true));
            this._animationPlayer.AddInChannel(this._myChannel, this._waitFreeSpinEnd);

            this._animationPlayer.PlayChannel(this._myChannel);
            // Awaits with the component's StopToken rather than the token passed in by the bus
            // request.
            await this._animationPlayer.WaitForChannelFinished(this._myChannel, this.StopToken);

            // FinishCorrectly is true exactly when no failure event matched this Guid. For
            // example, a BonusGameCannotStart event gives false, with that name as ErrorMessage.
            var status = new BonusFreeSpinStatus
            {
                    ErrorMessage = this._errorMessage,
                    FinishCorrectly = string.IsNullOrEmpty(this._errorMessage)
            };

            this._myChannel = null;

            return status;
        }
    }
}
