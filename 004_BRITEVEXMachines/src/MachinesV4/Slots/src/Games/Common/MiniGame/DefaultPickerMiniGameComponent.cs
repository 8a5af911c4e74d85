/*
 * Provides an abstract base for a slot mini game that is started and ended by slot state events
 * carrying a mini game id. HandleEvent reacts to the start and end events whose id is listed in
 * MiniGameIds and passes every other event to the cheat group and then to the base class. Starting
 * marks the managed feature as started, runs the subclass hooks and loads resources. Ending runs
 * OnEndMiniGame and unloads resources once. A subclass finishes the game with DoFinishMiniGame and
 * sends server calls through SendRequest, which attaches any active cheat.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using ApiCommunication.Utils;
using Autofac;
using JsonParser;
using Evtero.Events;
using Evtero.Scene.V3.Behaviors;
using Evtero.Scene.V3.Widgets;
using ReelsEngine;
using Seahawk.SDK;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Model.Game;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.States;
using BRITEVEX.Machines.Slots.Games.Common.ManualBalance;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.Machines.Slots.GameService.Dto;
using BRITEVEX.Machines.View;
using BRITEVEX.Machines.View.CommonViews;
using BRITEVEX.SlotEventDispatcher.EventData;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame
{
    [Obsolete("Use PickerMiniGameSetComponent")]
    public abstract class DefaultPickerMiniGameComponent : SlotComponentBase
    {
        /// <summary>
        /// Only WriteToLog uses this logger, so in builds without DEV_BUILD it is never written to.
        /// </summary>
        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("DefaultPickerMiniGameComponent");
        /// <summary>
        /// Tracks whether OnLoadResources has completed, so that OnRemoveResources runs at most
        /// once per load.
        /// </summary>
        private PickerMiniGameResourceState _miniGameResourceState;
        /// <summary>
        /// Holds the id from the last matching start event, and is set to -1 when a matching end
        /// event arrives.
        /// </summary>
        protected int MiniGameId;

        protected readonly Random GameRandom;
        protected readonly ScatterMinigameRequestorComponent ScatterMinigameRequestor;
        protected readonly IOverlayFactory OverlayFactory;
        protected readonly IManageableFeature ManageableMiniGame;
        protected readonly ICustomCheatGroup CustomCheat;
        protected abstract string MiniGameName { get; }
        protected abstract int[] MiniGameIds { get; }
        protected abstract void OnStartMiniGame(SpinResponseEx currentResponse, SpinResponseEx previousRespons);

        protected PickerMiniGameState MiniGameState { get; private set; }

        protected DefaultPickerMiniGameComponent(Evtero.Game game, ScatterMinigameRequestorComponent scatterMinigameRequestor, IOverlayFactory overlayFactory, IManageableFeatureProvider manageableFeatureProvider)
        {
            // Start and Finish calls on this feature decide whether the state machine resumes
            // after the game, as DoFinishMiniGame shows.
            ManageableMiniGame = manageableFeatureProvider.GetFeatureById(FeatureKey.MinigameManagerId);
            GameRandom = game.Random;
            ScatterMinigameRequestor = scatterMinigameRequestor;
            OverlayFactory = overlayFactory;
            // Each instance gets its own cheat group; SendRequest reads its active cheat and then
            // resets it.
            CustomCheat = CustomCheatGroupFactory.CreateCheatGroup();
        }

        protected override bool HandleEvent(Core.Controllers.Infra.Events.IEvent e)
        {
            var slotStateEvent = e as SlotStateBaseEvent;
            if (slotStateEvent != null)
            {
                // The Id check runs first, so Data is cast to IntEventData only for start and end
                // events. Returning false skips both the cheat group and the base handler for
                // matched events.
                if (slotStateEvent.Id.Equals("MinigameStartedEvent") && Array.IndexOf(MiniGameIds, ((IntEventData)slotStateEvent.Data).Value) > -1)
                {
                    MiniGameId = ((IntEventData)slotStateEvent.Data).Value;
                    StartMiniGame(slotStateEvent.CurrentResponse, slotStateEvent.PreviousResponse);
                    return false;
                }

                if (slotStateEvent.Id.Equals("MinigameEndedEvent") && Array.IndexOf(MiniGameIds, ((IntEventData)slotStateEvent.Data).Value) > -1)
                {
                    // An end event whose id is not in MiniGameIds falls through to the cheat group
                    // and base handling instead.
                    MiniGameId = -1;
                    MiniGameExited();

                    return false;
                }
            }
            CustomCheat.HandleEvent(e);

            return base.HandleEvent(e);
        }

        protected override void OnDispose()
        {
            // RemoveResources is guarded, so disposing after MiniGameExited has already unloaded
            // does not call OnRemoveResources again.
            RemoveResources();
            base.OnDispose();
        }

        protected void StartMiniGame(SpinResponseEx currentResponse, SpinResponseEx previousRespons)
        {
            // A second start event arriving before the game ends throws here rather than reloading
            // resources.
            if (MiniGameState == PickerMiniGameState.Started)
            {
                throw new InvalidOperationException("Mini game is already started.");
            }

            ManageableMiniGame.Start();

            // The state is set before the hooks run, so any start reached from inside
            // PreConditionalStartMiniGame or OnStartMiniGame throws.
            MiniGameState = PickerMiniGameState.Started;
            PreConditionalStartMiniGame(currentResponse, previousRespons);
            LoadResources();
            OnStartMiniGame(currentResponse, previousRespons);
        }

        protected void MiniGameExited()
        {
            // Repeated end events are ignored once the state is Finished, so OnEndMiniGame runs
            // once per game.
            if (MiniGameState != PickerMiniGameState.Finished)
            {
                MiniGameState = PickerMiniGameState.Finished;
                OnEndMiniGame();
                RemoveResources();
            }
        }

        /// <summary>
        /// This does not change MiniGameState. The game is only marked finished when the end event
        /// reaches HandleEvent.
        /// </summary>
        protected void DoFinishMiniGame()
        {
            ManageableMiniGame.Finish();

            // When the feature manager has another feature queued, the state machine stays paused
            // for it.
            if (!ManageableMiniGame.HasNextFeature)
            {
                StateMachine.Resume();
            }
        }

        protected virtual void OnEndMiniGame()
        {
        }

        protected Task<SpinMiniGameWinResponse> SendRequest(int itemId, Func<SpinMiniGameWinResponse, double> scatterWinSource)
        {
            // The cheat is read and then cleared, so it applies to this one request only.
            var activeCheat = CustomCheat.GetActiveCheat();
            CustomCheat.Reset();

            return ScatterMinigameRequestor.DoRequest(itemId, scatterWinSource, activeCheat);
        }

        protected virtual void PreConditionalStartMiniGame(SpinResponseEx currentResponse, SpinResponseEx previousRespons)
        {
        }

        protected virtual void OnLoadResources()
        {
        }

        protected virtual void OnRemoveResources()
        {
        }

        protected bool AreResourcesAlive()
        {
            return _miniGameResourceState == PickerMiniGameResourceState.ResourceLoaded;
        }

        [Conditional("DEV_BUILD")]
        protected void WriteToLog(string logText, object data = null)
        {
            if (Log.IsEnabled(XLog.LogLevel.Trace))
            {
                // logText is appended directly to MiniGameName with no separator. The data dump is
                // added only at Trace level.
                Log.Trace(LogCategory.Machine, MiniGameName + logText + (data != null ? $", Data: {Environment.NewLine}{ObjectDumper.Dump(data)}" : string.Empty));
            }
            else
            {
                Log.Debug(LogCategory.Machine, MiniGameName + logText);
            }
        }

        protected void TurnOffAnticipators()
        {
            // Stops the anticipator on every reel, with indexes from 0 to ReelCount - 1.
            for (var i = 0; i < GameEnvironment.ReelEngine.ReelConfig.ReelCount; i++)
            {
                var anticipatorActivatorParameters = new ReelActivatorParameters(i, -1, -1, 0);
                GameEnvironment.AnticipatorActivator.Stop(anticipatorActivatorParameters);
            }
        }

        private void LoadResources()
        {
            OnLoadResources();
            // The state is set only after the hook returns. If OnLoadResources throws, the state
            // stays unloaded and OnRemoveResources will not be called.
            _miniGameResourceState = PickerMiniGameResourceState.ResourceLoaded;
        }

        private void RemoveResources()
        {
            if (_miniGameResourceState == PickerMiniGameResourceState.ResourceLoaded)
            {
                OnRemoveResources();
                _miniGameResourceState = PickerMiniGameResourceState.ResourceUnloaded;
            }
        }

        protected virtual void OnButtonTouch(WidgetNode button, AbstractTouchEvent e)
        {
        }

        protected void ModifyResponseAfterMiniGame(SpinResponseEx response, ModifyResponseDto modifyResponseDto)
        {
            // Feature triggers go to the feature manager before the response is modified, and only
            // when both levels are non-null.
            if (modifyResponseDto.ModifyFeatureData != null && modifyResponseDto.ModifyFeatureData.FeatureTriggers != null)
            {
                ManageableMiniGame.UpdateByMessages(modifyResponseDto.ModifyFeatureData.FeatureTriggers);
            }
            ResponseModifier.Modify(response, modifyResponseDto);
        }
    }
}
