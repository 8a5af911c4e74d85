/*
 * Keeps a control's state machine in step with screen orientation by posting a landscape or
 * portrait event and then raising OrientationChanged. AttachTo subscribes to the screen manager
 * only when the found control has both states. Activate posts the current orientation on the next
 * frame, and Dispose unsubscribes.
 */
using System;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Screen;

namespace SYDENOR.Common.UI.Behaviors
{
    public class ChangeOrientationStateBehavior : ISceneBehavior
    {
        private const string LandscapeState = "_landscape";
        private const string PortraitState = "_portrait";

        private readonly ScreenManager _screenManager;

        private ControlNode _sceneObject;
        /// <summary>
        /// Active gates only the orientation changes coming from the screen manager. Activate posts
        /// whether or not it is set.
        /// </summary>
        public bool Active;

        public event Action OrientationChanged = () => { };

        public ChangeOrientationStateBehavior(ScreenManager screenManager)
        {
            _screenManager = screenManager;
            Active = true;
        }

        public void Dispose()
        {
            _screenManager.OrientationChanged -= OnOrientationChanged;
        }

        public void AttachTo(AbstractNode gameComponent)
        {
            _sceneObject = gameComponent.FindByControl();

            if (_sceneObject != null && _sceneObject.StateMachine.FindStateById(LandscapeState) != null && _sceneObject.StateMachine.FindStateById(PortraitState) != null)
            {
                _screenManager.OrientationChanged += OnOrientationChanged;
            }
        }

        public void Activate()
        {
            // Needs a control found by AttachTo, because _sceneObject is used here even when the
            // state check there failed.
            _sceneObject.Game.ExecuteOnNextFrame(() => PostOrientationState(_screenManager.Orientation));
        }

        private void OnOrientationChanged(GameOrientation orientation)
        {
            if (Active)
            {
                PostOrientationState(orientation);
            }
        }

        private void PostOrientationState(GameOrientation orientation)
        {
            switch (orientation)
            {
                case GameOrientation.Landscape:
                    _sceneObject.PostStateMachineEvent(LandscapeState);
                    break;

                case GameOrientation.Portrait:
                    _sceneObject.PostStateMachineEvent(PortraitState);
                    break;

                default:
                    // Any orientation other than landscape or portrait throws, and
                    // OrientationChanged is then not raised.
                    throw new ArgumentOutOfRangeException(nameof(orientation),
                        "Not supported game orientation.");
            }

            OrientationChanged.Invoke();
        }
    }
}
