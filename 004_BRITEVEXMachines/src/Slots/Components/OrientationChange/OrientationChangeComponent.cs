/*
 * Switches the slot between landscape and portrait by dispatching bubbling events: an orientation
 * request, then a restore or clear slot-layout event. On initialization it subscribes to
 * orientation changes, configures the secondary free-spin indicator and also makes it the primary
 * one, and attaches orientation-state behaviors to slot creation and to the bottom panel. The
 * behaviors are active only between start and stop. When the orientation actually changes, the
 * reel scene is adjusted for the new orientation's aspect.
 */
using System.Collections.Generic;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Behaviors;
using BRITEVEX.Contracts.Slots;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces;

namespace BRITEVEX.Machines.Slots.Components.OrientationChangeComponents
{
    public class OrientationChangeComponent : SlotComponentBase
    {
        private readonly ISceneBehaviorProcessor _behaviorProcessor;
        private readonly CreateSlotComponent _createSlotComponent;
        private readonly IBottomPanelSceneBehaviourTarget _bottomPanelSceneBehaviour;
        private readonly MachinesEventAggregator _eventAggregator;
        private readonly List<ChangeOrientationStateBehavior> _behaviors;

        public OrientationChangeComponent(ISceneBehaviorProcessor behaviorProcessor,
            CreateSlotComponent createSlotComponent, IBottomPanelSceneBehaviourTarget bottomPanelSceneBehaviour,
            MachinesEventAggregator eventAggregator)
        {
            _behaviorProcessor = behaviorProcessor;
            _createSlotComponent = createSlotComponent;
            _bottomPanelSceneBehaviour = bottomPanelSceneBehaviour;
            _eventAggregator = eventAggregator;

            // Capacity 2 matches the two behaviors attached in OnInitialize.
            _behaviors = new List<ChangeOrientationStateBehavior>(2);
        }

        public void ToLandscape()
        {
            DispatchBubblingEvent(new RequestGameOrientationEvent(GameOrientation.Landscape));
            // Landscape restores the slot layout; portrait clears it.
            DispatchBubblingEvent(new RestoreSlotLayoutEvent());
        }

        public void ToPortrait()
        {
            DispatchBubblingEvent(new RequestGameOrientationEvent(GameOrientation.Portrait));
            DispatchBubblingEvent(new ClearSlotLayoutEvent());
        }

        protected override void OnInitialize()
        {
            _eventAggregator.OrientationChanged.Subscribe(OnOrientationChanged);

            InitializeFreeSpinIndicator(GameEnvironment.SecondaryFreeSpinIndicator);
            // After this, the primary and secondary indicators are the same object.
            GameEnvironment.PrimaryFreeSpinIndicator = GameEnvironment.SecondaryFreeSpinIndicator;

            _behaviors.Add(_behaviorProcessor.AttachBehavior<ChangeOrientationStateBehavior>(_createSlotComponent));
            // Each attached behavior is stored so OnStart and OnStop can toggle it.
            _behaviors.Add(_behaviorProcessor.AttachBehavior<ChangeOrientationStateBehavior>(_bottomPanelSceneBehaviour));
        }

        protected override void OnStart()
        {
            foreach (var b in _behaviors)
                b.Active = true;
        }

        protected override void OnStop()
        {
            foreach (var b in _behaviors)
                b.Active = false;
        }

        protected override void OnDispose()
        {
            // The subscription is paired with OnInitialize rather than with start and stop, so the
            // reel scene follows orientation changes from initialization until disposal.
            _eventAggregator.OrientationChanged.Unsubscribe(OnOrientationChanged);
        }


        private void InitializeFreeSpinIndicator(IFreeSpinIndicator indicator)
        {
            // "{0}" shows the count by itself.
            indicator.CountFormat = "{0}";
            indicator.IsOrientationIndicator = true;
            indicator.Static = true;
        }

        private void OnOrientationChanged(GameOrientation orientation)
        {
            _createSlotComponent.FixReelSceneForAspects(orientation);
        }
    }
}
