/*
 * Switches a control between its "_landscape" and "_portrait" state-machine states to follow the
 * game orientation. AttachTo subscribes only when the node has a control that defines both states;
 * otherwise the behaviour stays inert. Activate posts the current state at once, orientation
 * changes post it after an optional delay, and Dispose unsubscribes and drops the control.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Screen;

namespace SYDENOR.Common.UI.Behaviors
{
    public class TrackLandscapeBehavior : ISceneBehavior
    {
        private const string LandscapeState = "_landscape";
        private const string PortraitState = "_portrait";

        private readonly IGameOrientationProvider _orientationProvider;
        private ControlNode _control;

        /// <summary>
        /// Delay in seconds before reacting to an orientation change; 0.25 waits 250 ms.
        /// </summary>
        public float Duration { get; set; }

        public TrackLandscapeBehavior(IGameOrientationProvider orientationProvider)
        {
            _orientationProvider = orientationProvider;
        }

        public void AttachTo(AbstractNode sceneObject)
        {
            var control = sceneObject.FindByControl();
            if (control == null || control.StateMachine.FindStateById(LandscapeState) == null || control.StateMachine.FindStateById(PortraitState) == null)
                return;
            _control = control;
            _orientationProvider.OrientationChanged += OnOrientationChanged;
        }

        private async void OnOrientationChanged(GameOrientation orientation)
        {
            if (Duration > 0f)
            {
                // The wait is paced by the control's frame pulse.
                await GameTimer.Wait((int)(Duration * 1000f), _control.FramePulse);
            }
            // Checks the control again because Dispose may have run during the wait. It reads the
            // provider's orientation instead of the event argument, so the latest orientation
            // wins.
            if (_control != null)
                PostOrientationState(_orientationProvider.Orientation);
        }

        public void Activate()
        {
            if (_control != null)
                PostOrientationState(_orientationProvider.Orientation);
        }

        private void PostOrientationState(GameOrientation orientation)
        {
            _control.PostStateMachineEvent(orientation == GameOrientation.Landscape ? LandscapeState : PortraitState);
        }

        public void Dispose()
        {
            _orientationProvider.OrientationChanged -= OnOrientationChanged;
            _control = null;
        }
    }
}
