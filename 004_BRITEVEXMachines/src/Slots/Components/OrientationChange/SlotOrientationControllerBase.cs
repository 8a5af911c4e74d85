/*
 * Ties the game orientation to free spins: portrait during free spins, landscape when they end.
 * Portrait is requested on initialization when the start-game response holds non-gift free spins,
 * on free-spin recovery, and on entering each free spin. At the start and end of free spins, a
 * popup event is queued and the orientation is requested. Queued events are dispatched to the
 * children only when an orientation-changed notification arrives, so each popup follows the layout
 * switch. State-machine and orientation subscriptions exist only between start and stop, and
 * dispose drops pending actions.
 */
using System;
using System.Collections.Generic;
using Core.Controllers.Infra.Events;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.Screen;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.OrientationChangeComponents
{
    public class SlotOrientationControllerBase : SlotComponentBase
    {
        private readonly OrientationChangeComponent _orientationChangeComponent;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        /// <summary>
        /// Holds popup dispatches that wait for the next orientation change, run in FIFO order.
        /// </summary>
        private readonly Queue<Action> _actionsQueue = new Queue<Action>();

        public SlotOrientationControllerBase(OrientationChangeComponent orientationChangeComponent,
            MachinesEventAggregator machinesEventAggregator)
        {
            _orientationChangeComponent = orientationChangeComponent;
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Gift free spins do not switch to portrait here.
            if (StartGameResponse.FreeSpins.Count > 0 && !StartGameResponse.FreeSpins.IsGift)
            {
                ActivatePortraitMode();
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Recovery uses Entering, the other states use Entered, and both begin and end of free
            // spins use the paramed form that supplies both responses.
            StateMachine.FreeSpinRecovery.Entering += ActivatePortraitMode;
            StateMachine.BeginFreeSpins.ParamedEntered += OnStartFreeSpins;

            StateMachine.FreeSpin.Entered += ActivatePortraitMode;
            StateMachine.EndOfFreeSpins.ParamedEntered += OnEndOfFreeSpins;

            _machinesEventAggregator.OrientationChanged.Subscribe(OnOrientationChanged);
        }

        protected override void OnStop()
        {
            StateMachine.FreeSpinRecovery.Entering -= ActivatePortraitMode;
            StateMachine.BeginFreeSpins.ParamedEntered -= OnStartFreeSpins;

            StateMachine.FreeSpin.Entered -= ActivatePortraitMode;
            StateMachine.EndOfFreeSpins.ParamedEntered -= OnEndOfFreeSpins;

            _machinesEventAggregator.OrientationChanged.Unsubscribe(OnOrientationChanged);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            _actionsQueue.Clear();
        }

        private void OnStartFreeSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            // The closure captures both responses for later dispatch. It is enqueued before the
            // orientation request so it is already queued when the orientation-changed
            // notification runs the queue.
            _actionsQueue.Enqueue(() => Parent.DispatchDivingEvent(new ShowStartFreespinsPopupEvent(current, previous)));
            ActivatePortraitMode();
        }

        private void OnEndOfFreeSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            _actionsQueue.Enqueue(() => Parent.DispatchDivingEvent(new ShowEndFreespinsPopupEvent(current, previous)));
            // The end popup waits for the switch back to landscape.
            ActivateLandscapeMode();
        }

        private void OnOrientationChanged(GameOrientation orientation)
        {
            RunActionsFromQueue();
        }

        private void RunActionsFromQueue()
        {
            // Drains every pending action, so one orientation change runs all the popups queued so
            // far. With an empty queue, a change does nothing here.
            while (_actionsQueue.Count > 0)
            {
                _actionsQueue.Dequeue().Invoke();
            }
        }

        /// <summary>
        /// Overridable, so subclasses can change how landscape is activated.
        /// </summary>
        protected virtual void ActivateLandscapeMode()
        {
            _orientationChangeComponent.ToLandscape();
        }

        /// <summary>
        /// Overridable, so subclasses can change how portrait is activated.
        /// </summary>
        protected virtual void ActivatePortraitMode()
        {
            _orientationChangeComponent.ToPortrait();
        }
    }
}
