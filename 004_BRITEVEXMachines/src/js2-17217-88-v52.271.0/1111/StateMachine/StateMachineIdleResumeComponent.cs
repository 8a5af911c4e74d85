/*
 * Resumes the slot state machine on a bus request, but only while the machine sits in its Idle
 * state. Entering and exiting Idle flip a flag, and the subscription handler checks that flag. A
 * resume message that arrives outside Idle is therefore dropped rather than queued.
 */
using System;
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.StateMachine {
    
    public class StateMachineIdleResumeComponent : SlotComponentBase {

        private readonly global::EventBus.IEventBusSubscriber _eventBusSubscriber;

        private readonly List<IDisposable> _subscriptions;

        private bool _isIdleState;

        public StateMachineIdleResumeComponent(global::EventBus.IEventBusSubscriber eventBusSubscriber) {

            _eventBusSubscriber = eventBusSubscriber;
            _subscriptions      = new List<IDisposable>();
        }

        protected override void OnInitialize() {
            base.OnInitialize();

            StateMachine.Idle.ParamedEntering += OnIdleEntering;
            StateMachine.Idle.ParamedExited   += OnIdleExited;

            // The string payload of the message is ignored; only its arrival matters.
            _subscriptions.Add(_eventBusSubscriber.Subscribe<string>(
                "SM.Machines:SlotActivities",
                "MachinesEventBusConstants.ResumeStateMachineFromIdle", OnResumeStateMachine));
        }

        private void OnResumeStateMachine(string obj) {
            if (_isIdleState) {
                StateMachine.Resume();
            }
        }

        protected override void OnDispose() {
            // The bus subscription is released before the Idle handlers are detached, and base
            // disposal runs last, after this component's own cleanup.
            _subscriptions.DisposeAll();
            _subscriptions.Clear();

            StateMachine.Idle.ParamedEntering -= OnIdleEntering;
            StateMachine.Idle.ParamedExited   -= OnIdleExited;

            base.OnDispose();
        }

        private void OnIdleEntering(SpinResponseEx current, SpinResponseEx previous) {
            _isIdleState = true;
        }

        private void OnIdleExited(SpinResponseEx current, SpinResponseEx previous) {
            _isIdleState = false;
        }
    }
}
