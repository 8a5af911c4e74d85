/*
 * A free-spin start popup for this game that shifts its root object sideways by a viewport offset
 * and can force a scale on another scene while it lives. WithOffset adds the shift. The shift is
 * taken off at once for additional spins, or otherwise when the freespins_loop state begins its
 * entry action. FixScale records the view's old scale, and Dispose puts it back.
 */
using Evtero;
using Evtero.Scene;
using Evtero.States;
using BRITEVEX.Machines.UI.Popups;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Game335
{
    class CashCowsStartFreeSpinPopup : StartFreeSpinPopup
    {
        private readonly SceneObject _rootSceneObject;
        private SceneObject _view;
        private Vector2D _prevScale;

        private float _offset;

        public CashCowsStartFreeSpinPopup(SceneObject rootSceneObject)
            : base(rootSceneObject)
        {
            _rootSceneObject = rootSceneObject;
            _view = null;
        }

        protected override void InitializeComponents()
        {
            // If the scene has no freespins_loop state, this hook is never attached and the shift
            // stays.
            State loopState = _sceneObject.StateMachine.FindStateById<State>("freespins_loop");
            if (loopState != null)
                loopState.EnterAction.Beginning += OnBullsEnd;
        }

        protected void OnBullsEnd()
        {
            // Subtracts the stored offset, so WithOffset must have run before this fires.
            _rootSceneObject.Model.Position -= new Vector2D(_offset, 0);
        }

        public override StartFreeSpinPopup WithParams(bool isAdditional)
        {
            if (isAdditional)
                _rootSceneObject.Model.Position -= new Vector2D(_offset, 0);
            return base.WithParams(isAdditional);
        }

        public StartFreeSpinPopup WithOffset(float offset)
        {
            _offset = offset;
            _rootSceneObject.Model.Position += new Vector2D(offset, 0);
            return this;
        }

        /// <summary>
        /// Sets both axes to the same value and keeps the old scale for Dispose.
        /// </summary>
        public void FixScale(SceneObject view, float newScale)
        {
            _view = view;
            _prevScale = _view.Model.Scale;
            _view.Model.Scale = new Vector2D(newScale, newScale);
        }

        /// <summary>
        /// Restores the scale before base disposal so the shared view is not left at the forced
        /// scale; skipped once the popup is already disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!IsDisposed)
            {
                if (disposing)
                {
                    if (_view != null)
                    {
                        _view.Model.Scale = _prevScale;
                        _view = null;
                    }
                }
            }
            base.Dispose(disposing);
        }
    }
}
