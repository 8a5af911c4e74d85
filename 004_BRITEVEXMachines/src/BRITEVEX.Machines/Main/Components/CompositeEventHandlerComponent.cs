/*
 * Collects event handlers built by the component factory and runs them, one at a time and awaited,
 * each time the state machine raises the callback hooked through the supplied subscribe and
 * unsubscribe delegates. After the handlers finish, the state machine is resumed only if
 * ResumeStateMachine was called and no GameCompleteEvent has since cleared that flag. A second
 * component shows the mega-win popup when a scatter minigame ends outside free spins.
 */
using System;
using System.Collections.Generic;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    /// <summary>
    /// Component, which handles game events.
    /// Overrides method OnStart with configuring general eventing system.
    /// </summary>
    internal class CompositeEventHandlerComponent : SlotComponentBase
    {
        private readonly ComponentFactory _componentFactory;
        private readonly List<IEventHandler> _handlers = new List<IEventHandler>();

        protected Action<GameStateMachine<SpinResponseEx>, StateParamedAction<SpinResponseEx>> _subscribe;
        protected Action<GameStateMachine<SpinResponseEx>, StateParamedAction<SpinResponseEx>> _unsubscribe;
        private bool _resumeStateMachine;


        public CompositeEventHandlerComponent(ComponentFactory componentFactory)
        {
            this._componentFactory = componentFactory;
        }

        /// <summary>
        /// Both delegates must be set before the component starts and stops, because OnStart and
        /// OnStop invoke them directly with Handle as the callback.
        /// </summary>
        public CompositeEventHandlerComponent Subscribe(Action<GameStateMachine<SpinResponseEx>, StateParamedAction<SpinResponseEx>> subscribe, 
                                                        Action<GameStateMachine<SpinResponseEx>, StateParamedAction<SpinResponseEx>> unsubscribe)
        {
            this._subscribe = subscribe;
            this._unsubscribe = unsubscribe;
            return this;
        }

        public CompositeEventHandlerComponent WithHandler<T>() where T : SlotComponentBase, IEventHandler
        {
            // Handler types not registered in the factory are skipped, so the order of WithHandler
            // calls sets the order in which registered handlers run.
            if (this._componentFactory.IsRegistered<T>()) this._handlers.Add(this._componentFactory.Create<T>());
            return this;
        }

        public CompositeEventHandlerComponent ResumeStateMachine()
        {
            this._resumeStateMachine = true;
            return this;
        }

        protected override void OnStart()
        {
            this._subscribe(StateMachine, Handle);
        }

        protected override void OnStop()
        {
            this._unsubscribe(StateMachine, Handle);
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is GameCompleteEvent)
            {
                // A completed game clears the flag, so later callbacks finish their handlers
                // without resuming until ResumeStateMachine is called again.
                this._resumeStateMachine = false;
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Runs as async void, so the state machine does not wait for it; each handler is awaited
        /// before the next starts.
        /// </summary>
        protected virtual async void Handle(SpinResponseEx current, SpinResponseEx previous)
        {
            foreach (IEventHandler handler in this._handlers)
            {
                // On cancellation the remaining handlers are skipped, but the resume check below
                // still runs.
                if (StopToken.IsCancellationRequested) break;
                await handler.HandleEvent(current, previous);
            }

            ResumeStateMachineIfNeeded();
        }

        protected void ResumeStateMachineIfNeeded()
        {
            if (this._resumeStateMachine && CanResumeStateMachine())
            {
                StateMachine.Resume();
            }
        }

        /// <summary>
        /// Subclasses override this to veto resuming; the base always allows it once the flag is
        /// set.
        /// </summary>
        protected virtual bool CanResumeStateMachine()
        {
            return true;
        }
    }

    internal class EndScatterCompositeEventHandler : SlotComponentBase
    {
        private readonly MegaWinPopupComponent _megaWinComponent;

        public EndScatterCompositeEventHandler(MegaWinPopupComponent megaWinComponent)
        {
            this._megaWinComponent = megaWinComponent;
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is ScatterMinigameEndedEvent)
            {
                // Process is not awaited, so the event keeps propagating to the base handler while
                // the popup is shown.
                Process((ScatterMinigameEndedEvent) e);
            }

            return base.HandleEvent(e);
        }

        private async void Process(ScatterMinigameEndedEvent e)
        {
            // During free spins no popup is shown for the minigame win.
            if (!GameEnvironment.SlotState.IsFreespins)
            {
                await this._megaWinComponent.ShowPopup(e.WinType, e.WinAmount, false);
            }
        }
    }
}
