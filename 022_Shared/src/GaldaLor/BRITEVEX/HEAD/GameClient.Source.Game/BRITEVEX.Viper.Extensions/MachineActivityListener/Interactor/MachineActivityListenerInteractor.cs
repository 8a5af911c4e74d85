/*
 * Tracks a slot machine's state from event bus messages and raises BecomeIdle when the machine may
 * have become idle. All four subscriptions are made in the constructor and kept in _subs until
 * Dispose. IsIdle needs three things: the slot is ready, no spin is running, and either no
 * activity context has arrived or the latest one reports no slot activity.
 */
using System;
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using BRITEVEX.EventBusExtensions.Slots;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Shared.Machines.Dto;

namespace BRITEVEX.Viper.Extensions.MachineActivityListener.Interactor
{
    public class MachineActivityListenerInteractor : IMachineActivityListenerInteractor
    {
        /// <summary>
        /// Starts with an empty delegate, so BecomeIdle() can be invoked without a null check even
        /// when nobody is subscribed.
        /// </summary>
        public event Action BecomeIdle = () => { };

        private readonly IEventBusService _busService;
        private readonly IGamesProvider _gamesProvider;
        private SlotActivityContext _activityContext;
        private bool _spinning;
        private bool _slotReady;
        private int _machineId;
        
        private List<IDisposable> _subs = new List<IDisposable>();

        public MachineActivityListenerInteractor(IEventBusService busService, IGamesProvider gamesProvider)
        {
            _busService = busService;
            _gamesProvider = gamesProvider;

            _subs.Add(_busService.SubscribeSimple("SM.Machines:SlotActivities", "SlotDisposed", OnSlotDisposed));
            _subs.Add(_busService.Subscribe<int>("SM.Machines:SlotActivities", "SlotReady", OnSlotReady));
            _subs.Add(_busService.Subscribe<SlotSpinDto>("SM.Machines:MachinesActivity", "StartSpin", OnSpinStarted));
            _subs.Add(_busService.Subscribe<SlotActivityContext>("SM.Machines:SlotActivities", "SlotActivitiesUpdated", OnSpinEnded));
        }

        public bool IsIdle {
            get
            {
                // Before the first SlotReady, _slotReady is false, so IsIdle is false whatever the
                // spin and activity state.
                if (_spinning || !_slotReady)
                    return false;
                
                // A null context means no SlotActivitiesUpdated message has arrived yet, which
                // counts as no activity.
                return _activityContext == null || _activityContext.NoSlotActivity;
            }
        }

        private void OnSlotReady(int gameId)
        {
            _machineId = gameId;
            _slotReady = true;
            // Raised without checking _spinning or the activity context, so a listener can be
            // called while IsIdle is false.
            BecomeIdle();
        }
        
        private void OnSlotDisposed()
        {
            // Only the ready flag is cleared; the spin flag and the last activity context are
            // kept.
            _slotReady = false;
        }

        private void OnSpinStarted(SlotSpinDto dto)
        {
            _spinning = true;
        }

        private void OnSpinEnded(SlotActivityContext context)
        {
            _activityContext = context;
            // The spin flag is taken from the context, so StartSpin followed by an update whose
            // HasSpinActivity is false clears it.
            _spinning = context.HasSpinActivity;

            // Raised whenever the update reports no activity, even if the slot is not ready.
            if (context.NoSlotActivity)
                BecomeIdle();
        }

        public void Dispose()
        {
            _subs.DisposeAll();
        }
    }
}
