/*
 * Connects the skip button to the slot's event flow. Start subscribes to the presenter's
 * SkipTriggered and Stop unsubscribes, and each trigger dispatches SkipAnimationEvent.Default, the
 * event FinishAnimationComponent reacts to. HandleEvent turns EnableSkipEvent and
 * DisableSkipEvent, two empty marker events, into enabling or disabling the button.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.UI.Panels;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents
{
    public class EnableSkipEvent : IEvent
    {
    }

    public class DisableSkipEvent : IEvent
    {
    }

    public class SkipFeatureHandler
    {
        public SkipButtonPresenter SkipButtonPresenter;

        private readonly ISlotEventDispatcher _eventDispatcher;

        private readonly MachinesEventAggregator _machinesEventAggregator;

        public SkipFeatureHandler(ISlotEventDispatcher eventDispatcher, AbstractCustomMachineBottomPanel bottomPanel, MachinesEventAggregator machinesEventAggregator)
        {
            _eventDispatcher = eventDispatcher;
            _machinesEventAggregator = machinesEventAggregator;

            SkipButtonPresenter = new NoCheatAreaSkipButtonPresenter(bottomPanel, bottomPanel, machinesEventAggregator);
        }

        public void Start()
        {
            // Calling Start twice without Stop subscribes twice, so each trigger would dispatch
            // two skip events.
            SkipButtonPresenter.SkipTriggered += OnSkipTriggered;
        }

        public void Stop()
        {
            SkipButtonPresenter.SkipTriggered -= OnSkipTriggered;
        }

        public bool HandleEvent(IEvent e)
        {
            if (e is EnableSkipEvent)
            {
                EnableSkip();
                // Returns false for the two events it acts on and true for everything else, the
                // reverse of FinishAnimationComponent's HandleEvent.
                return false;
            }

            if (e is DisableSkipEvent)
            {
                DisableSkip();
                return false;
            }

            return true;
        }

        private void EnableSkip()
        {
            SkipButtonPresenter.Enable();
        }

        private void DisableSkip()
        {
            SkipButtonPresenter.DisableAll();
        }

        private void OnSkipTriggered()
        {
            _eventDispatcher.Dispatch(SkipAnimationEvent.Default);
        }
    }
}
